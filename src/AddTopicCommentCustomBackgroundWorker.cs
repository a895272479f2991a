/*
 * Posts a comment on a topic to the feedback service in the background. The constructor stores
 * every argument, and OnDoWork2 sends them unchanged along with the parent comment ID, while SOAP
 * faults are translated by the base class's OnDoWork1.
 */
using System;
using System.ComponentModel;
using B3.CoreKit;
using B3.LiveHelpCommonKit;

namespace Service.FeedbackExplorer.Client
{
	public class AddTopicCommentCustomBackgroundWorker : FeedbackCustomBackgroundWorker
	{
		string mTopicId;
		string mSubject;
		string        mComment;
		string        mUserName;
		string        mParentCommentID;
		
		public AddTopicCommentCustomBackgroundWorker( ExecContext exe, IUrl url, string topicId, string subject, string comment, string userName, string parentCommentID ) : base(exe,url)
		{
			mTopicId = topicId;
			mSubject = subject;
			mComment = comment;
			mUserName = userName;
			mParentCommentID = parentCommentID;
		}

		protected override void OnDoWork2(DoWorkEventArgs e)
		{
			base.OnDoWork2(e);

			ServiceClient service = new ServiceClient( Url.ToString() );

			UserProfile profile = new UserProfile( Url.Host );
			profile.LoadFromRegistry();

			// The sender identity is the "Guid" item of the registry profile for the URL's host,
			// not something the caller supplies.
			service.TryAddComment( mTopicId, profile.GetItem( "Guid" ), mUserName, mSubject, mComment, mParentCommentID ); 
		}
	}
}
