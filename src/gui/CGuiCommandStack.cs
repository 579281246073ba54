/*
 * Keeps one application-wide undo/redo history of IGuiCommand objects. execute runs a command,
 * pushes it on the executed list and empties the redo list. undo runs the newest command's inverse
 * and moves that command to the undone list; redo re-runs it and moves it back. A transaction
 * remembers the executed-list length at its start so it can be rolled back as a group.
 */
using System;
using System.Collections;

namespace dradevex.gui
{

  // ========================================================================

  public class CGuiCommandStack
  {
    public void beginTransaction()
    {
      if(mTransactionStartIdx>=0)
        throw new Exception("Nested transactions are not allowed!");

      // Marks the boundary: with two executed commands the start index is 2, and a later cancel
      // undoes back down to two.
      mTransactionStartIdx = mExecutedCommands.Count;
    }

    public bool isInTransaction()
    {
      return mTransactionStartIdx>=0;
    }

    public void commitTransaction()
    {
      if(mTransactionStartIdx<0)
        throw new Exception("commitTransaction() without beginTransaction() is not allowed!");

      // Commit only drops the marker; the commands stay in the history and remain individually
      // undoable.
      mTransactionStartIdx = -1;
    }

    public void cancelTransaction()
    {
      if(mTransactionStartIdx<0)
        throw new Exception("cancelTransaction() without beginTransaction() is not allowed!");

      // For example, after A, B, begin, C, D the count is 4; cancel undoes D, then C, and stops at
      // 2. A command without an inverse halts the loop early and stays in place. Undone commands
      // land on the redo list, so redo can reapply them.
      while(mExecutedCommands.Count>mTransactionStartIdx && canUndo())
        undo();

      mTransactionStartIdx = -1;
    }

    static public CGuiCommandStack me()
    {
      // The instance is created on first use; the constructor is private, so this is the only way
      // to obtain it.
      if(mInst==null)
        mInst = new CGuiCommandStack();
      return mInst;
    }
  
  // ------------------------------------------------------------------------
  //              interface
  // ------------------------------------------------------------------------
    private ArrayList mExecutedCommands = new ArrayList();
    private ArrayList mUndoneCommands = new ArrayList();
    private int mTransactionStartIdx = -1;
    public object mContext = null;

  // ------------------------------------------------------------------------
  //   singleton-lifetime per Application
  // ------------------------------------------------------------------------
    static private CGuiCommandStack mInst = null;

    private CGuiCommandStack()
    {
    }

    public bool canUndo()
    {
      int last_idx = mExecutedCommands.Count - 1;
      if ( last_idx < 0 )
        return false;
      if(((IGuiCommand)mExecutedCommands[last_idx]).getInverseCommand()==null)
        return false;
      return true;
    }
    public void undo()
    {
      int last_idx = mExecutedCommands.Count - 1;
      if ( last_idx < 0 )
        return;
      if(((IGuiCommand)mExecutedCommands[last_idx]).getInverseCommand()==null)
        return;

      ((IGuiCommand)mExecutedCommands[last_idx]).getInverseCommand().execute();
      mUndoneCommands.Add( mExecutedCommands[last_idx] );
      mExecutedCommands.RemoveAt( last_idx );
    }
    public string getUndoDescription()
    {
      if ( !canUndo() )
        return("");
      return  ((IGuiCommand)mExecutedCommands[mExecutedCommands.Count-1]).getDescription();
    }



    /// <summary>
    /// No inverse check is needed here, because redo re-runs the command itself.
    /// </summary>
    public bool canRedo()
    {
      int last_idx = mUndoneCommands.Count- 1;
      if ( last_idx < 0 )
        return false;

      return true;
    }
    public void redo()
    {
      int last_idx = mUndoneCommands.Count - 1;
      if ( last_idx < 0 )
        return;

      ((IGuiCommand)mUndoneCommands[last_idx]).execute();
      mExecutedCommands.Add( mUndoneCommands[last_idx] );
      mUndoneCommands.RemoveAt( last_idx );
    }
    public string getRedoDescription()
    {
      if ( !canRedo() )
        return("");
      return  ((IGuiCommand)mUndoneCommands[mUndoneCommands.Count-1]).getDescription();
    }


    
    public void execute( IGuiCommand cmd )
    {
      cmd.execute();
      mExecutedCommands.Add( cmd );
      mUndoneCommands.Clear();
    }

    public void clear()
    {
      mExecutedCommands.Clear();
      mUndoneCommands.Clear();
    }
  }
}
