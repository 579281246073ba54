using System.Threading;
using System.Collections;
using dradevex.net;

namespace dradevex
{
	/// <summary>
	/// This class will pull NotifyMessages off of MessageManagerBase's
	/// queue, and dispatch them to any registered delegates.  If it has
	/// no delegates that match, the message will be dropped (meaning that
	/// in the absence of other fancy code, this is the only class which
	/// can actually retrieve messages off of the base manager).
	/// </summary>
	public class MessageManager
	{
		private class FilterAndDelegate
		{
			public NotifyReasons_t Reason;
			public NotifySubReasons_t SubReason;
			public NewNotifyMessage Callback;

			public FilterAndDelegate(NotifyReasons_t reason, 
				NotifySubReasons_t sub_reason, NewNotifyMessage cb)
			{
				Reason = reason;
				SubReason = sub_reason;
				Callback = cb;
			}

			/// <summary>
			/// Both parts must match; REASON_ANY and SUB_REASON_ANY make the respective part a wildcard.
			/// </summary>
			public bool doesFilterMatch(NotifyMessage msg)
			{
				if (Reason != NotifyReasons_t.REASON_ANY
					&& Reason != msg.getReason())
				{ return false; }

				if (SubReason != NotifySubReasons_t.SUB_REASON_ANY 
					&& SubReason != msg.getSubReason())
				{ return false; }

				return true;
			}
		}

		public delegate void NewNotifyMessage(NotifyMessage msg);

		private static MessageManager mInstance = null;
		private bool mReadMessages = false;
		private Thread mThread = null;
		private ArrayList mRegisteredDelegates 
			= new ArrayList();
		private Mutex mMutex = new Mutex();

		private MessageManager()
		{
			// The first me() call starts the dispatcher thread.
			Start();
		}

		~MessageManager()
        {
        }

		public static MessageManager me()
		{
			if (mInstance == null)
			{ mInstance = new MessageManager(); }

			return mInstance;
		}

		/// <summary>
		/// This method is thread-safe.
		/// </summary>
		public int registerCb (NotifyReasons_t reason, 
			NotifySubReasons_t sub_reason, NewNotifyMessage cb)
		{
			lock (this)
			{
				mRegisteredDelegates.Add(
					new FilterAndDelegate(reason, sub_reason, cb));

				// Returns the entry's position in the list; entries are never removed here, so it
				// stays stable.
				return mRegisteredDelegates.Count - 1;
			}
		}
		
		public int registerCb (NewNotifyMessage cb)
		{
			return registerCb(		NotifyReasons_t.REASON_ANY, 
									NotifySubReasons_t.SUB_REASON_ANY, cb);
		}

		private void Start()
		{
			mThread = new Thread(new ThreadStart(readMessages));
			mReadMessages = true;
			mThread.Start();
		}
		
		public void stop()
		{
			if (mThread != null && mThread.IsAlive)
			{
            	// Clear the flag before posting, so that once the dispatcher takes this empty
            	// message its loop ends; Join then waits for it.
            	mReadMessages = false;
				MessageManagerBase.me().AddMessage(new NotifyMessage());
				mThread.Join();
			}
		}

		private void readMessages()
		{
			while (mReadMessages)
			{
				NotifyMessage msg = MessageManagerBase.me().GetMsg(true);
				
				if (msg != null)
				{
					// Callbacks run on the dispatcher thread under this lock, so registerCb from
					// other threads waits until the whole message is dispatched.
					lock (this)
					{
					    int i;

						for (i = 0; i < mRegisteredDelegates.Count; ++i)
						{
							FilterAndDelegate fad 
								= (FilterAndDelegate)(mRegisteredDelegates[i]);

							if (fad.doesFilterMatch(msg))
							{ fad.Callback(msg); }
						}
					}
				}
			}
		}
	}
}
