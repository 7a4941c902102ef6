/*
 * Holds a bag item together with an auction item.
 */
using UnityEngine;
using NetSocket.Request;


public class ShopBagItem
{
	public BagItem bi;
	public auc_itm acuItm;
}
