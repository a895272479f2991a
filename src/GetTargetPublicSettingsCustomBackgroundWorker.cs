/*
 * Collects two public settings from the feedback service in one background run: whether anonymous
 * use is enabled for the pid, and the server version.
 */
using System;
using System.ComponentModel;
using B3.CoreKit;
using B3.XmlKit;

namespace Service.FeedbackExplorer.Client
{
	public class GetTargetPublicSettingsCustomBackgroundWorker : FeedbackCustomBackgroundWorker
	{
		string mPid;
		bool mAnonymousEnabled;
		int mVersion = -1;

		public bool AnonymousEnabled
		{
			get { return mAnonymousEnabled; }
		}
		
		public int Version
		{
			get { return mVersion; }
		}

		public GetTargetPublicSettingsCustomBackgroundWorker( ExecContext exe, IUrl url, string pid ) : base(exe,url)
		{
			mPid = pid;
		}

		protected override void OnDoWork2(DoWorkEventArgs e)
		{
			base.OnDoWork2(e);

			ServiceClient service = new ServiceClient( Url.ToString() );

			mAnonymousEnabled = service.GetAnonymousEnabled( mPid );

			// If GetAnonymousEnabled throws, this call never runs and Version stays -1.
			mVersion = service.GetVersion();
		}
	}
}
