/*
 * Asks the feedback service, in the background, whether anonymous use is enabled for the given
 * pid. The answer is kept for AnonymousEnabled to read once the work completes, and the base class
 * translates SOAP faults.
 */
using System.ComponentModel;
using B3.CoreKit;
using B3.XmlKit;

namespace Service.FeedbackExplorer.Client
{
	public class GetAnonymousEnabledCustomBackgroundWorker : FeedbackCustomBackgroundWorker
	{
		string mPid;
		bool mAnonymousEnabled;

		public bool AnonymousEnabled
		{
			get { return mAnonymousEnabled; }
		}

		public GetAnonymousEnabledCustomBackgroundWorker( ExecContext exe, IUrl url, string pid ) : base(exe,url)
		{
			mPid = pid;
		}

		protected override void OnDoWork2(DoWorkEventArgs e)
		{
			base.OnDoWork2(e);

			ServiceClient service = new ServiceClient( Url.ToString() );

			mAnonymousEnabled = service.GetAnonymousEnabled( mPid );
		}
	}
}
