/*
 * Reads the feedback server's version, then downloads its configuration document, choosing the
 * call by that version. Version stays -1 until GetVersion succeeds.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using B3.CoreKit;

namespace Service.FeedbackExplorer.Client
{
	public class GetTargetCustomBackgroundWorker : FeedbackCustomBackgroundWorker
	{
		string mLiveHelpKey;
		int mVersion = -1;

		public int Version
		{
			get { return mVersion; }
		}

		public GetTargetCustomBackgroundWorker( ExecContext exe, IUrl url, string liveHelpKey ) : base(exe,url)
		{
			mLiveHelpKey = liveHelpKey;
		}

		protected override void OnDoWork2(DoWorkEventArgs e)
		{
			base.OnDoWork2(e);

			ServiceClient service = new ServiceClient( Url.ToString() );

			// This replaces the process-wide callback, so it applies to later HTTPS requests in
			// the process, and accepts a certificate only when no policy error was reported.
			ServicePointManager.ServerCertificateValidationCallback = 
				delegate( object sender, 
				          X509Certificate certificate, 
				          X509Chain chain, 
				          SslPolicyErrors sslPolicyErrors )
				{
					return sslPolicyErrors == SslPolicyErrors.None;
				};

			mVersion = service.GetVersion();

			// Version 5 or higher uses GetPulseConfiguration and ignores the key; 4 or lower sends
			// the key to GetTarget.
			if( mVersion >= 5 )
			{
				Document = service.GetPulseConfiguration();
			}

			else
			{
				Document = service.GetTarget( mLiveHelpKey );
			}
		}
	}
}
