/*
 * Base for feedback-service workers: subclasses put their service call in OnDoWork2, and OnDoWork1
 * runs it and turns SOAP faults into exceptions with readable messages. Client faults become
 * NotSupportedException, server faults with detail are mapped by error code, and other faults
 * propagate unchanged.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Web.Services.Protocols;

using B3.AppKit;
using B3.CoreKit;
using B3.LiveHelpCommonKit;
using B3.XmlKit;

namespace Service.FeedbackExplorer.Client
{
	public class FeedbackCustomBackgroundWorker : OpenXmlDocumentCustomBackgroundWorker
	{
		public FeedbackCustomBackgroundWorker( ExecContext exe, IUrl url ) : base(exe,url)
		{
		
		}

		protected override void OnDoWork1(DoWorkEventArgs e)
		{
			try
			{
				OnDoWork2(e);
			}

			catch( SoapException exception )
			{
				// A client fault code is taken to mean the server does not offer the requested
				// operation.
				if( SoapException.IsClientFaultCode( exception.Code ) )
				{
					throw new NotSupportedException( S.Get( "The Feedback Server you are connecting to does not support this feature." ) );
				}

				if( SoapException.IsServerFaultCode( exception.Code ) && exception.Detail != null )
				{
					XmlNode subdetail = exception.Detail.LookupChild("Exception");

					string message = subdetail.GetAttributeString("Message", null );

					// A missing ErrorCode yields -1, which matches neither key case and falls to
					// default.
					int code = subdetail.GetAttributeInt("ErrorCode", -1);

					LiveHelpExceptionCode exceptionCode = (LiveHelpExceptionCode) code;

					switch( exceptionCode )
					{
						case LiveHelpExceptionCode.KeyExpired:
							throw new Exception( S.Get( "The Feedback key is expired." ) );
						case LiveHelpExceptionCode.KeyInvalid:
							throw new Exception( S.Get( "The Feedback key is invalid." ) );
						default:
							if( message == null ) message = exception.Message;
							throw new Exception( message );
					}
				}			

				// A bare throw keeps the original stack trace for faults not handled above.
				throw;
			}
		}

		protected virtual void OnDoWork2(DoWorkEventArgs e)
		{
			
		}
	}
}
