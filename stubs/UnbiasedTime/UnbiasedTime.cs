// Stand-in for Unbiased Time (a clock that the player cannot move by changing the device time):
// UnbiasedTime.Instance.Now() gives the system clock's local time.
using System;

public class UnbiasedTime
{
	public static UnbiasedTime Instance { get; } = new UnbiasedTime();

	public DateTime Now() { return DateTime.Now; }
}
