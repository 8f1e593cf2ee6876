/*
 * Plain holder of one quest record as public int and string fields, with no methods or logic of
 * its own.
 */
using System;

public class QuestSubTable {	
	
	public int	iID;
	public String szTitle;
	public int iLevel;
	public int iNextQuest;	
	public int iQuestPrice;
	public int iType;
	public String szType;
	public int iCount;
	public int iBuilding;
	public int iGrain;
	public int iUnit;
	public int iMagic;
	public int iItem;
	public String iReward;
	public String szQuestIcon;
	public int iNpc;
	public String szNpcSay;
	public String szQuestContent;	
	public int bRelease;
	
	
}
