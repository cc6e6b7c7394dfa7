// Stand-in for the device question "is this a low-end device?": false unless the host sets it.
public static class IOSUtility
{
	public static bool lowDevice;

	public static bool isLowDevice()
	{
		return lowDevice;
	}
}
