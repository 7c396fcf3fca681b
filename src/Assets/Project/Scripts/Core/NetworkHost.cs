/// <summary>
/// Plain holder of two public host strings, with no logic.
/// </summary>
public class NetworkHost
{
	public string appHost;
	public string imageHost;
}
