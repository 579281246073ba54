/*
 * Empty structs that serve only as pointer targets, giving each native type its own distinct
 * pointer type. Because they have no fields, managed code cannot read native contents through
 * them.
 */
namespace dradevex.music{
public unsafe struct CPropertyValidator{
}

public unsafe struct CPropertyDescriptor{
}

public unsafe struct CPropertyDescriptorCollection{
}

public unsafe struct CObject{
}

public unsafe struct INoteProvider{
}

public unsafe struct CNoteCollection{
}

public unsafe struct CPattern{
}

public unsafe struct CPatternCollection{
}

public unsafe struct CInstrumentMoniker{
}

public unsafe struct CInstrumentCollection{
}

public unsafe struct CTrack{
}

public unsafe struct CTrackCollection{
}

public unsafe struct CMusicEngine{
}
} // dradevex.music

namespace boost{
/// <summary>
/// Sits in the boost namespace so that NoteProvider.mNativeShared can be typed as a pointer to it.
/// </summary>
public unsafe struct shared_ptr{
}
} // boost

namespace dradevex{
public unsafe struct CProperties{
}
} // dradevex

namespace dradevex{
public unsafe struct CProgressDlg{
}
} // dradevex

namespace dradevex.net{
public unsafe struct CNotifyMessage{
}
} // dradevex.net

namespace dradevex{
public unsafe struct CMessageManager{
}
} // dradevex

namespace dradevex.music{
public unsafe struct CAudioPlayer{
}
} // dradevex.music
