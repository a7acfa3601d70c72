/*
 * Drives the generated API clients against a GameServer started for each test instance. Run pumps
 * each coroutine-style call to completion, and results or ApiException arrive through the
 * callbacks. Dispose stops the server and replaces Configuration.Default so API keys added by one
 * test do not reach the next.
 */
using System;
using System.Collections;
using System.Threading;
using IO.Swagger.Client;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;
using Xunit;

public class SwaggerTests : IDisposable
{
	readonly GameServer server = new GameServer().Start();

	public void Dispose()
	{
		server.Stop();
		// Tests add Authorization keys to the shared default configuration, so a fresh instance
		// clears them.
		Configuration.Default = new Configuration();
	}

	// Advances a coroutine-style call once per "frame", as the engine's coroutine runner does.
	static void Run(IEnumerator call)
	{
		// A call still running after ten seconds fails the assertion instead of hanging the test
		// run.
		DateTime limit = DateTime.Now.AddSeconds(10);
		while (call.MoveNext())
		{
			Assert.True(DateTime.Now < limit, "the call never finished");
			Thread.Sleep(1);
		}
	}

	[Fact]
	public void LoginChainReachesTypedResults()
	{
		var account = new AccountApi(server.BaseUrl);
		var user = new UserApi(server.BaseUrl);
		ResAccount login = null;
		ResUserInfo registered = null;
		ResWallet wallet = null;
		ApiException failure = null;

		Run(account.CyletixAccountLoginAsync(new Bodynexon { NpSn = "sn-1", NpToken = "t", PlatformId = 1 }, r => login = r, e => failure = e));
		Assert.Null(failure);
		Configuration.Default.AddApiKey("Authorization", login.Data.Token);
		// The token goes on both the default configuration and the user client's own one, so the
		// later calls carry it.
		user.Configuration.AddApiKey("Authorization", login.Data.Token);
		Run(user.RegisterUserAsync(new Bodynickname("hero", login.Data.AccountIdx), r => registered = r, e => failure = e));
		// The wallet lookup needs the UserIdx from the registration result.
		Run(user.GetWalletAsync(registered.Data.User.UserIdx, r => wallet = r, e => failure = e));

		Assert.Null(failure);
		Assert.Equal("hero", registered.Data.User.Nickname);
		Assert.Equal(MasterValues.StartBadge, wallet.Data.Badge);
	}

	[Fact]
	public void ServerErrorReachesOnErrorWithBody()
	{
		int me;
		Configuration.Default.AddApiKey("Authorization", server.SeedUser("sn-2", "loner", out me));
		var friends = new FriendsApi(server.BaseUrl);
		bool completed = false;
		ApiException failure = null;

		// Requester and Target are the same user, so the server answers 400 with
		// FRIENDS_DO_NOT_MYSELF and only onError runs.
		Run(friends.RequestFriendAsync(new BodyfriendRequest { Requester = me, Target = me }, r => completed = true, e => failure = e));

		Assert.False(completed);
		Assert.Equal(400, failure.ErrorCode);
		Assert.Contains(GameServer.FRIENDS_DO_NOT_MYSELF.ToString(), failure.ErrorContent.ToString());
	}
}
