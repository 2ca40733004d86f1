// Stand-in for the Facebook SDK types (Facebook.Unity) that the game names; nothing calls them.
namespace Facebook.Unity
{
	public class AccessToken
	{
	}

	public class ResultContainer
	{
	}

	public interface IFacebookCallbackHandler
	{
	}

	public interface IFacebookResultHandler
	{
	}
}
