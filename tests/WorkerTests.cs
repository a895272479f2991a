/*
 * Checks each feedback worker against an in-process stub server that the static fields start once
 * on port 50741, so all tests share its data and the comments stored there. Run waits for a worker
 * to complete and asserts its error message, with null meaning success.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using B3.CoreKit;
using B3.LiveHelpCommonKit;
using Service.FeedbackExplorer.Client;
using Xunit;

public class WorkerTests
{
	static FeedbackServer mServer = FeedbackServer.Start( "http://localhost:50741/", 5 );
	static Url mUrl = new Url( "http://localhost:50741/" );
	static ExecContext mExe = new ExecContext();

	static T Run<T>( T worker, string error = null ) where T : BackgroundWorker
	{
		string message = null;
		ManualResetEvent completed = new ManualResetEvent( false );
		worker.RunWorkerCompleted += ( sender, e ) => { message = e.Error?.Message; completed.Set(); };
		worker.RunWorkerAsync();
		Assert.True( completed.WaitOne( 30000 ) );
		Assert.Equal( error, message );
		return worker;
	}

	[Fact]
	public void CommentCarriesTheProfileGuid()
	{
		Run( new AddTopicCommentCustomBackgroundWorker( mExe, mUrl, "intro", "Hi", "First", "Ann", null ) );
		Run( new AddTopicCommentCustomBackgroundWorker( mExe, mUrl, "intro", "Re: Hi", "Second", "Ann", "1" ) );
		// The unknown topic makes the server throw, so only two comments are stored, and two guid
		// values, both the registry Guid for localhost, are expected below.
		Run( new AddTopicCommentCustomBackgroundWorker( mExe, mUrl, "nope", "Hi", "Lost", "Ann", null ), "Unknown Topic nope" );
		UserProfile profile = new UserProfile( "localhost" );
		profile.LoadFromRegistry();
		XNamespace ns = "http://tempuri.org/";
		Assert.Equal( new[] { profile.GetItem( "Guid" ), profile.GetItem( "Guid" ) }, mServer.Data.Descendants( ns + "guid" ).Select( guid => guid.Value ) );
	}

	[Fact]
	public void AnonymousEnabledIsPerProduct()
	{
		Assert.True( Run( new GetAnonymousEnabledCustomBackgroundWorker( mExe, mUrl, "help" ) ).AnonymousEnabled );
		Assert.False( Run( new GetAnonymousEnabledCustomBackgroundWorker( mExe, mUrl, "manual" ) ).AnonymousEnabled );
		// Find throws for unknown ids, so "faq" must be a product lacking an Anonymous attribute;
		// that NullReferenceException yields a fault without a detail element, and its raw message
		// is expected.
		Run( new GetAnonymousEnabledCustomBackgroundWorker( mExe, mUrl, "faq" ), "Object reference not set to an instance of an object" );
	}

	[Fact]
	public void RatingGivesMeanAndCountOrNoData()
	{
		GetRatingCustomBackgroundWorker rated = Run( new GetRatingCustomBackgroundWorker( mExe, mUrl, "intro" ) );
		GetRatingCustomBackgroundWorker unrated = Run( new GetRatingCustomBackgroundWorker( mExe, mUrl, "setup" ) );
		// The array is double[], so the counts compare as doubles; the unrated topic gets no
		// AverageRating attribute and is expected to give -1 and 0.
		Assert.Equal( new[] { 3.75, 4, -1, 0 }, new[] { rated.Rating, rated.RatingCount, unrated.Rating, unrated.RatingCount } );
		Run( new GetRatingCustomBackgroundWorker( mExe, mUrl, "nope" ), "The Feedback key is invalid or has expired." );
	}

	[Fact]
	public void TargetIsTheConfigurationFromVersion5AndNeedsAKeyBefore()
	{
		GetTargetCustomBackgroundWorker target = Run( new GetTargetCustomBackgroundWorker( mExe, mUrl, "key" ) );
		Assert.Equal( 5, target.Version );
		Assert.Equal( "Configuration", target.Document.DocumentElement.Name );
		FeedbackServer.Start( "http://localhost:50742/", 4 );
		// GetTarget on the server always refuses the key with ErrorCode 2; from version 5 the
		// configuration document is expected instead, and this version 4 server must surface the
		// refusal.
		Run( new GetTargetCustomBackgroundWorker( mExe, new Url( "http://localhost:50742/" ), "key" ), "The Feedback key is invalid." );
	}

	[Fact]
	public void SettingsGiveAnonymousEnabledAndVersion()
	{
		GetTargetPublicSettingsCustomBackgroundWorker settings = Run( new GetTargetPublicSettingsCustomBackgroundWorker( mExe, mUrl, "help" ) );
		Assert.True( settings.AnonymousEnabled );
		Assert.Equal( 5, settings.Version );
	}
}
