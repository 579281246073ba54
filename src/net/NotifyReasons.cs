using System;

namespace dradevex{ 
using System;

namespace net { 
using System;

/// <summary>
/// Numeric values must stay as they are, since reasons are exchanged with the native side by
/// number.
/// </summary>
public enum NotifyReasons_t{
	// server events
		REASON_UNKOWN        = 0,
		/// <summary>
		/// REASON_ANY is a wildcard reason, distinct from REASON_UNKOWN.
		/// </summary>
		REASON_ANY           = 1,
		CHANGE_BEGIN         = 2,   // invoked if a change to a object begins
		CHANGE_END           = 3,   // invoked if a change to a object ends
		PROGRESS	         = 4,	// invoked while progress
		AUDIOPLAYER	         = 5	// invoked while play audio
		
}

/// <summary>
/// Sub reasons are grouped by the reason they refine: note provider and property changes, progress
/// steps, and player position.
/// </summary>
public enum NotifySubReasons_t{
	// sub_reason
		SUB_REASON_UNKOWN                   =  0,
		SUB_REASON_ANY                      =  1,

		INSERT_NOTEPROVIDER                 =  2,
		DELETE_NOTEPROVIDER					=  3,
		CHANGE_PROPERTY						=  4,

		PROGRESS_START						=  5,
		PROGRESS_CHANGE						=  6,
		PROGRESS_END						=  7,
		PROGRESS_SET_TITEL					=  8,
		PROGRESS_SET_TEXT					=  9,
		
		/// <summary>
		/// Paired with the AUDIOPLAYER reason; the player position accompanies it as a double.
		/// </summary>
		AUDIOPLAYER_POS_CHANGED				=  10
}

public partial class NotifyMessage{
public unsafe CNotifyMessage* mNative;
}
}
}
namespace dradevex{ 
public partial class MessageManagerBase : IDisposable{
public unsafe CMessageManager* mNative;
public bool mFree;
unsafe static MessageManagerBase mInstance = null;
public unsafe MessageManagerBase(CMessageManager* native) {
mNative=native;
mFree = false;
}
}
}
