/// <summary>
/// Groups server and app error codes as an enum with explicit numeric values.
/// </summary>
public class NetworkErrorCode
{
	public enum ErrorCode
	{
		// 通信自体に失敗(アプリ側)
		NetworkError = -1,
		// 引き継ぎIDまたはパスワードの誤り
		UserChangeAccountInput = 2001,
	}
}
