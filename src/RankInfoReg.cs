/*
 * Data holders for rank registration entries and rank titles, pairing attribute names with index
 * data.
 */
using Cross;
using UnityEngine;

public class rank_reg_data
{
    public uint type;
    public string[] attrNames;
    public uint rnkvIndex;
    public int mode = -9999999;
}

public class rank_title
{
    public string attrName;
    public _titleIndexDataObj titleFuncAttr ;
    public _rankIndexDataObj   valueFuncAttr;
}
