using System;
using System.Collections;
using System.Threading;

namespace dradevex.net
{
	public partial class NotifyMessage
	{
		private NotifyReasons_t    mReason    = NotifyReasons_t.REASON_UNKOWN;
		private NotifySubReasons_t mSubReason = NotifySubReasons_t.SUB_REASON_UNKOWN;

		public NotifyMessage()
		{
		}

		public NotifyMessage(NotifyReasons_t reason, NotifySubReasons_t sub_reason)
		{
			mReason    = reason;
			mSubReason = sub_reason;
		}

		public NotifyReasons_t getReason() { return mReason; }
		public NotifySubReasons_t getSubReason() { return mSubReason; }
	}
}

namespace dradevex
{
	using dradevex.net;

	/// <summary>
	/// The engine's message queue: any thread adds, MessageManager's thread takes them in order.
	/// </summary>
	public partial class MessageManagerBase
	{
		private Queue mMessages = new Queue();

		public static unsafe MessageManagerBase me()
		{
			lock (typeof(MessageManagerBase))
			{
				if (mInstance == null)
					mInstance = new MessageManagerBase(null);
				return mInstance;
			}
		}

		public virtual unsafe void Dispose()
		{
			if (mFree){
				this.mNative = null;
			}
		}

		public void AddMessage(NotifyMessage msg)
		{
			lock (mMessages)
			{
				mMessages.Enqueue(msg);
				Monitor.Pulse(mMessages);
			}
		}

		/// <summary>
		/// The oldest message; while the queue is empty, null, or with wait the next one added.
		/// </summary>
		public NotifyMessage GetMsg(bool wait)
		{
			lock (mMessages)
			{
				while (wait && mMessages.Count == 0)
					Monitor.Wait(mMessages);
				return (mMessages.Count > 0) ? (NotifyMessage)mMessages.Dequeue() : null;
			}
		}
	}
}
