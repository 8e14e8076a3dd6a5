/*
 * names two capture sources, URL and CAMERA, numbered 0 and 1.
 */
namespace PerioS
{
	public enum captureTypes
	{
		URL,
		CAMERA
	}
}
