/*
 * Checks the two share paths by reading what the platform layer prints to the console: the Share
 * button sends text through an Android chooser, and Share.share opens a feed URL.
 */
using Xunit;

public class ShareTests
{
	[Fact]
	public void TheShareButtonStartsAChooserForSendingText()
	{
		Play.Start();
		string output = Play.Output(() => Program.Command("press Share"));
		Assert.Contains("startActivity: chooser \"test\" for action android.intent.action.SEND, type text/plain, "
			+ "android.intent.extra.SUBJECT \"test\", android.intent.extra.TEXT \"test\"", output);
	}

	[Fact]
	public void ShareOpensTheFeedLinkWithEveryValueEscapedInItsPlace()
	{
		// The values contain ":", "/", "?", "&" and spaces so that escaping shows, for example "A
		// & B" becomes "A+%26+B".
		string output = Play.Output(() => Share.share("http://a.b/?x=1&y=2", "pic 1", "A & B", "cap", "d e", "http://r"));
		Assert.Contains("OpenURL: http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http%3A%2F%2Fa.b%2F%3Fx%3D1%26y%3D2"
			+ "&picture=pic+1&name=A+%26+B&caption=cap&description=d+e&redirect_uri=http%3A%2F%2Fr", output);
	}
}
