/*
 * Plain data holder for one love tree skill level and its upgrade requirements.
 */
using UnityEngine;

public class loveTreeSkillInfo  {

    public string skillname;
    public int skilllvl;
    public string desc;
    public int needitemTpid;
    public int needitemCnt;
    public int needMarry_tree_lvl;
    public int needUpmatept;

}
