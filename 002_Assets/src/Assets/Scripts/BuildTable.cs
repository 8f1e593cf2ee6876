/*
 * Holds one building row as public int and string fields with zero or null defaults, plus one
 * SortedList keyed by int. Nothing here reads, derives or checks the values; cost, time and level
 * fields are stored as given.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildTable
{
    public int iID = 0;

    public string szFileName = null;

    public string szName = null;

	/// <summary>
	/// This flag is an int, not a bool, so it is compared as a number.
	/// </summary>
	public int bMovable = 0;

	public int iSize = 0;

    public int iTapType = 0;

	public int iBuildingType = 0;

	public string szBuildingTypeName = null;

    public int iBuildLevel = 0;

	public int iBuildMaxCount = 0;

    public int iBuildCompleteStep = 0;

	public int iBuildCoin = 0;

	public int iBuildGem = 0;

	public int iUpgradeLevel = 0;

	public int iUpgradeBuildingID = 0;

    public int iUpgradeCost = 0;

    public int iUpgradeSecond = 0;

    public int iUpgradeGem = 0;

	/// <summary>
	/// This is an int flag like bMovable and bRelease.
	/// </summary>
	public int bSellable = 0; 

    public int iSellCost = 0;

    public int iGetCoin = 0;

    public int iGetMana = 0;

    public int iProduceTime = 0;

    public int iCoolTime = 0;

    public int iCoolCleanGem = 0;

    public int iPH_Popul = 0;

    public int iTC_UnitMinlevel = 0;

    public int iTC_UnitMaxlevel = 0;

    public int iDecoBonusExp = 0;

    public int iOpenUnitID = 0;

    public int iEvent = 0;

    public int iSaleCost = 0;

    public int bRelease = 0;

    public string szContent = null;

    /// <summary>
    /// Each instance creates this list empty, so it is never null. SortedList keeps its keys in
    /// ascending order and throws on Add with a duplicate key.
    /// </summary>
    public SortedList<int, int> listGenUnitInfo = new SortedList<int, int>();
}
