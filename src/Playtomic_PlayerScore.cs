/*
 * Holds a leaderboard score record.
 */
using System;
using System.Collections.Generic;

public class Playtomic_PlayerScore {

	public string Name;
	public string FBUserId;
	public double Points;

	public string Website;
	public DateTime SDate;
	public string RDate;

	public long Rank;
	public bool SubmittedOrBest;

	public Dictionary<String, String> CustomData = new Dictionary<String, String>();

	public Playtomic_PlayerScore()
	{
		SDate = new System.DateTime ();
		// A new score shows as just posted until a relative date string is assigned.
		RDate = "Just now";
	}
	
}
