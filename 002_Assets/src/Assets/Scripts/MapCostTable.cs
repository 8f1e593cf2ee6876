/*
 * Data row of six int fields and one image file string, all defaulting to zero or null.
 */
using UnityEngine;

public class MapCostTable
{
	public int iID = 0;

	public int iExpansion = 0;

	public int iMinimumUserLevel = 0;

	public int iCoinCost = 0;

	public int iGemCost = 0;

	public int iSize = 0;

	public string szImageFile = null;
}
