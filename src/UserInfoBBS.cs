/*
 * Serializable record of one user's id, indices, friend count, kill totals and ranks.
 */
using UnityEngine;

[System.Serializable]
public class UserInfoBBS
{
	public string id;
	public int playerIdx;
	public int flagIdx;
	public int friends;
	public int totalKill;
	public int weekKill;
	public int oldRank;
	public int weekRank;
}
