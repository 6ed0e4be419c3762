/*
 * Looks up result-screen labels in a table whose rows follow localType and whose columns follow
 * stringIndex, using one current language shared by the whole process.
 */
using UnityEngine;

public class StringLoader {
	
	public enum localType{
		EN,
		ZH_TW,
		ZH_CN
	};
	
	public enum stringIndex{
		GR_STAGE,
		GR_HURT,
		GR_ACCURACY,
		GR_KILL,
		GR_HEADSHOT,
		GR_BEST,
		GR_TOTALSCORE
	};
	
	private static string[,] stringList = new string[,]{
		{ "LEVEL:" , "HURT:", "ACCURACY:" , "KILL:", "HEADSHOT:" , "BEST:", "TOTALSCORE:"},
		{ "關卡:" , "傷害:", "命中率:" , "殺敵數:", "爆頭:" , "最佳分數:", "總分:"},
		{ "关卡:" , "伤害:", "命中率:" , "杀敌数:", "爆头:" , "最佳分数:", "总分:"}
	};
	
	public static localType currentLocal = localType.EN;
	
	public static void setLocal(localType local){
		currentLocal = local;
	}
	
	public static string getString(int index){
		return getLocalString(currentLocal,index);
	}
	
	public static string getLocalString(localType local,int index){
		// Example: (ZH_TW, (int)GR_KILL) reads row 1, column 3 and gives "殺敵數:". An index outside
		// 0–6 throws IndexOutOfRangeException.
		return stringList[(int)local,index];
	}
}
