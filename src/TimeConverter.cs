/*
 * Formats the time left before hunger; hours come from TotalHours, so 26h 5m 3s left shows
 * 26小時05分03秒.
 */
using System;

public class TimeConverter {
	// 距離肚子餓的剩餘時間
	public static string NextHungryTimeRemainStr(DateTime _hungryTime){
		TimeSpan remain = _hungryTime - DateTime.Now;
		if(remain <= TimeSpan.Zero){
			return "肚子餓了";
		}
		return "肚子餓: " + (int)remain.TotalHours + "小時" + remain.Minutes.ToString("D2") + "分" + remain.Seconds.ToString("D2") + "秒";
	}
}
