/// <summary>
/// Define. 定义全局开关
/// </summary>
public class Define {

	//构造函数
	public Define(){		
	}//end 构造函数

	//动态加载开关
	public const bool isDynamic_Loading = true;

	//精度
	public const int Performance_Level = 2;// 性能优先(Performance)	Highest(0)	High(1)	Medium(2)	Low(3)  Lowest(4)
	public const int Quality_Level = 2;// 画质优先(Quality)		Highest(0) 	High(1) Medium(2)	Low(3)	Lowest(4)

}
