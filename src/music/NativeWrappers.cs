/*
 * Declares managed wrappers that each hold a pointer to a native object and an mFree flag. Where
 * Dispose is shown, it deletes the native object through a Module call only when mFree is set, and
 * then nulls the pointer. Object, NoteProvider, NoteCollection and Track form a class chain, and
 * each level declares its own mNative field of its own pointer type.
 */
using System;

namespace dradevex{ 
using System;
namespace music {
using System;

public partial class PropertyValidator : IDisposable{
public unsafe CPropertyValidator* mNative;

public bool mFree;
public unsafe PropertyValidator(CPropertyValidator* native) {
mNative=native;
mFree = false;
}
/// <summary>
/// The constructor leaves mFree false, so the native object is deleted only after a caller sets the
/// flag.
/// </summary>
public virtual unsafe void Dispose()
{
if (mFree){
if (this.mNative != null) Module.deletePropertyValidator(this.mNative, 1);
// Clearing the pointer makes a second Dispose skip the delete.
this.mNative		= null;
}
}
}
public partial class PropertyDescriptor : IDisposable{
public unsafe CPropertyDescriptor* mNative;

public bool mFree;
public unsafe PropertyDescriptor(CPropertyDescriptor* native) {
mNative=native;
mFree = false;
}
public virtual unsafe void Dispose()
{
if (mFree){
if (this.mNative != null) Module.deletePropertyDescriptor(this.mNative, 1);
this.mNative		= null;
}
}
}
public partial class PropertyDescriptorCollection : IDisposable{
public unsafe CPropertyDescriptorCollection* mNative;

public bool mFree;
public unsafe PropertyDescriptorCollection(CPropertyDescriptorCollection* native) {
mNative=native;
mFree = false;
}
public virtual unsafe void Dispose()
{
if (mFree){
if (this.mNative != null) Module.deletePropertyDescriptorCollection(this.mNative, 1);
this.mNative		= null;
}
}
}
public partial class Object : IDisposable{
public unsafe CObject* mNative;

public bool mFree;
public unsafe Object(CObject* native) {
mNative=native;
mFree = false;
}
}
public partial class NoteProvider : Object{
/// <summary>
/// This field hides Object.mNative instead of reusing it, so an instance carries one pointer for
/// each level of the chain.
/// </summary>
public unsafe INoteProvider* mNative;
/// <summary>
/// Holds a pointer to the boost shared_ptr struct, which is kept separate from the raw provider
/// pointer.
/// </summary>
public unsafe boost.shared_ptr* mNativeShared;
}
public partial class NoteCollection : NoteProvider{
/// <summary>
/// Hides NoteProvider.mNative, and the mFree field below likewise hides the inherited flag.
/// </summary>
public unsafe CNoteCollection* mNative;
public bool mFree;
}
public partial class Pattern : Object{
public unsafe CPattern* mNative;
public bool mFree;
}
public partial class PatternCollection : IDisposable{
public unsafe CPatternCollection* mNative;

public bool mFree;
public unsafe PatternCollection(CPatternCollection* native) {
mNative=native;
mFree = false;
}
public virtual unsafe void Dispose()
{
if (mFree){
if (this.mNative != null) Module.deletePatternCollection(this.mNative, 1);
this.mNative		= null;
}
}
}
public partial class InstrumentMoniker : Object{
public unsafe CInstrumentMoniker* mNative;
public bool mFree;
}
public partial class InstrumentCollection : IDisposable{
public unsafe CInstrumentCollection* mNative;

public bool mFree;
public unsafe InstrumentCollection(CInstrumentCollection* native) {
mNative=native;
mFree = false;
}
public virtual unsafe void Dispose()
{
if (mFree){
if (this.mNative != null) Module.deleteInstrumentCollection(this.mNative, 1);
this.mNative		= null;
}
}
}
public partial class Track : NoteCollection{
/// <summary>
/// Adds a fourth pointer, declared as CTrack*, on top of the three inherited ones.
/// </summary>
public unsafe CTrack* mNative;
public bool mFree;
}
public partial class TrackCollection : IDisposable{
public unsafe CTrackCollection* mNative;

public bool mFree;
public unsafe TrackCollection(CTrackCollection* native) {
mNative=native;
mFree = false;
}
}
}
}
