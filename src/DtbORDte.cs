/*
 * Plain holder of three public integer fields with a constructor that does nothing.
 */
using UnityEngine;

public class DtbORDte  {
    public int h;
    public int min;
    public int s;


    public DtbORDte()
    {

    }
}
