/*
 * Fetches a topic's average rating and rating count from the feedback service as an XML document
 * and exposes both values.
 */
using System;
using System.ComponentModel;
using B3.CoreKit;
using B3.XmlKit;

namespace Service.FeedbackExplorer.Client
{
	public class GetRatingCustomBackgroundWorker : FeedbackCustomBackgroundWorker
	{
		string mTopicID;
		double mRating;
		int mRatingCount;

		public double Rating
		{
			get { return mRating; }
		}		
		
		public int RatingCount
		{
			get { return mRatingCount; }
		}

		public GetRatingCustomBackgroundWorker( ExecContext exe, IUrl url, string topicID ) : base(exe, url)
		{
			mTopicID = topicID;
		}

		/// <summary>
		/// Overrides OnDoWork and does not call the base, so any failure here, including a missing
		/// document element, is replaced by one generic key message.
		/// </summary>
		protected override void OnDoWork(DoWorkEventArgs e)
		{
			try
			{
				ServiceClient service = new ServiceClient( Url.ToString() );

				Document = service.GetAverageRating( mTopicID );

				// Absent attributes leave -1; for example, a reply with no RatingCount gives
				// RatingCount -1.
				mRating      = Document.DocumentElement.GetAttributeDouble( "AverageRating", -1 );
				mRatingCount = Document.DocumentElement.GetAttributeInt(    "RatingCount",   -1 );
			}

			catch
			{
				throw new Exception( S.Get( "The Feedback key is invalid or has expired." ) );
			}
		}
	}
}
