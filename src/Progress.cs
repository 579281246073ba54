/*
 * Defines the interface a progress display implements and a process-wide manager that keeps one
 * registered display together with the synchronization context of the thread that registered it.
 */
using System;

namespace dradevex{
using System;
public interface IProgressDlg{
void show();
void hide();
void setTitel(string str);
void setText1(string str);
void setProgress(int progress_value, int max_progress_value);
}
public class ProgressDlgManager : IDisposable{
public unsafe CProgressDlg* mNative;
public bool mFree;
public IProgressDlg mProgressDlg;
public unsafe ProgressDlgManager(CProgressDlg* native) {
mNative=native;
mFree = false;
}
unsafe static ProgressDlgManager mInstance = null;
public static unsafe ProgressDlgManager me()
{
// The shared instance is created on first call with a null native pointer, so it wraps no native
// dialog.
if (mInstance == null)
mInstance = new ProgressDlgManager(null);
return mInstance;
}
public virtual unsafe void Dispose()
{
// The native dialog is deleted only when mFree is set, and the constructor clears it, so the
// shared instance never deletes anything.
if (mFree){
if (this.mNative != null) Module.deleteProgressDlg(this.mNative, 1);
this.mNative		= null;
}
}
/// <summary>
/// Progress is shown on the thread that registers the dialog, whichever thread reports it.
/// </summary>
public System.Threading.SynchronizationContext mContext;
public void setCallback(IProgressDlg dlg)
{
mProgressDlg = dlg;
mContext = System.Threading.SynchronizationContext.Current;
}
}
}
