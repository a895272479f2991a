// Runs one feedback worker against a server's URL and prints its results or its error.
using System;
using System.Reflection;
using System.Threading;
using B3.CoreKit;
using Service.FeedbackExplorer.Client;

static class Example
{
	static void Main( string[] args )
	{
		ExecContext exe = new ExecContext();
		// Each case reads args[2], so the URL is made only with at least three arguments; with
		// fewer, url stays null and the empty switch value falls to the usage text.
		Url url = args.Length > 2 ? new Url( args[ 0 ] ) : null;
		FeedbackCustomBackgroundWorker worker;
		switch( url == null ? "" : args[ 1 ] )
		{
			// With five arguments, as in "x comment 1 2 3", this guard fails and no other case
			// matches, so the usage is printed.
			case "comment" when args.Length > 5:
				worker = new AddTopicCommentCustomBackgroundWorker( exe, url, args[ 2 ], args[ 3 ], args[ 4 ], args[ 5 ], args.Length > 6 ? args[ 6 ] : null );
				break;
			case "anonymous":
				worker = new GetAnonymousEnabledCustomBackgroundWorker( exe, url, args[ 2 ] );
				break;
			case "rating":
				worker = new GetRatingCustomBackgroundWorker( exe, url, args[ 2 ] );
				break;
			case "target":
				worker = new GetTargetCustomBackgroundWorker( exe, url, args[ 2 ] );
				break;
			case "settings":
				worker = new GetTargetPublicSettingsCustomBackgroundWorker( exe, url, args[ 2 ] );
				break;
			default:
				Console.WriteLine( "Example <service url> comment <topicId> <subject> <comment> <userName> [parentCommentId] | anonymous <pid> | rating <topicId> | target <key> | settings <pid>" );
				return;
		}

		Exception error = null;
		ManualResetEvent completed = new ManualResetEvent( false );
		worker.RunWorkerCompleted += ( sender, e ) => { error = e.Error; completed.Set(); };
		worker.RunWorkerAsync();
		// RunWorkerAsync returns at once; waiting here until the handler has stored the error
		// keeps Main from ending before the call is done.
		completed.WaitOne();
		if( error != null )
		{
			Console.WriteLine( "Error: " + error.Message );
			return;
		}

		// DeclaredOnly skips inherited properties such as Url and Document, so only the concrete
		// worker's own results are printed here.
		foreach( PropertyInfo result in worker.GetType().GetProperties( BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly ) )
		{
			Console.WriteLine( result.Name + ": " + result.GetValue( worker ) );
		}

		Console.WriteLine( worker.Document?.OuterXml ?? "Done" );
	}
}
