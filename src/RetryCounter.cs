/*
 * Singleton counter of download retries, raised only through CountUp and read through Count.
 */
using UnityEngine;

public class RetryCounter : SingletonMonoBehaviour<RetryCounter> {
	public int count = 0;
	
	public int Count { 
		get {
			return count;
		}
	}
	
	public void CountUp() {
		count++;
	}
}
