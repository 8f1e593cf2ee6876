/*
 * Data classes for a battle replay. A StoryInfo records one action, a TurnInfo collects a turn's
 * stories, and a RoundInfo collects turns together with the round result and each side's magic
 * lists. ActiveSkillManager.SetActiveSkill fills a StoryInfo's per-target results, queued option
 * buffers and caster values. Every list starts empty rather than null. bEnableStory starts false
 * and the index and turn fields start at -1 until set.
 */
using UnityEngine;
using System.Collections.Generic;
public class StoryInfo 
{
	public bool bEnableStory = false;
	public int iMeAngerGage = 0;
	public int iEnemyAngerGage = 0;
	public int iActiveSkillId = 0;
	public BattleManager.FORCE_STATE eAttackerForce;
	public BattleManager.ATTACKER_TYPE eAttackerType;
	public int iBattleTurnCount = -1;
	public int iAttackCard = -1;
	public List<BattleManager.HitInfo> HitCardList = new List<BattleManager.HitInfo>();
	public List<BattleManager.PostBufferInfo> listPostOptionBuffer = new List<BattleManager.PostBufferInfo>();
	public List<ActiveSkillManager.ActiveSkillInfo> listActiveSkillInfo = new List<ActiveSkillManager.ActiveSkillInfo> ();
	public ActiveSkillManager.ActiveSkillOpenseInfo stActiveSkillOpenseInfo = new ActiveSkillManager.ActiveSkillOpenseInfo();
	
	
}//StoryInfo




/// <summary>
/// 스킬 스토리 턴 구조
/// </summary>

public class TurnInfo
{
	public List <StoryInfo> TurnInfoList = new List <StoryInfo> ();
	public List<int> FirstAttackIndexList = new List<int>();
	
}//TurnInfo

/// <summary>
/// 라운드 정보 구조체
/// </summary>
public class RoundInfo
{
	public BattleCreateManager.RESULT eResult;
	
	public List <TurnInfo> RoundInfoList = new List <TurnInfo> ();
	public List <SkillTreeUserManager.SkillDto> meMagicList = new List<SkillTreeUserManager.SkillDto>();
	
	public List <SkillTreeUserManager.SkillDto> enemyMagicList = new List<SkillTreeUserManager.SkillDto>();

}//RoundInfo
