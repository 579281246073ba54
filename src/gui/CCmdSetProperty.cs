/*
 * Undoable command that writes one string property on a music object. Executing it first builds an
 * inverse command of the same kind that holds the current value, then writes the new value and
 * asks the music engine to update. The description fills a localized template with the property
 * name, object name and new value.
 */
using System;
using System.ComponentModel;
using dradevex.music;

namespace dradevex.gui
{
	internal class CCmdSetProperty: CGuiCommand
	{
		private dradevex.music.Object             mObject    = null;
		private dradevex.music.PropertyDescriptor mPropDesc  = null;
		private string                        mPropValue = null;

		public CCmdSetProperty(dradevex.music.Object obj, dradevex.music.PropertyDescriptor prop_desc, string prop_value): base()
		{
			mObject    = obj;
			mPropDesc  = prop_desc;
			mPropValue = prop_value;
		}

		public override void execute() 
		{
			// The old value must be read before setProperty runs; swapping these two lines would
			// store the new value in the inverse command and make undo a no-op.
			mInverseCommand = new CCmdSetProperty(mObject, mPropDesc, mObject.getProperty(mPropDesc.getId(), false));
			mObject.setProperty(mPropDesc.getId(), mPropValue);
			MusicEngineAccess.me().update();
		}

		public override string getDescription()
		{
			return string.Format(Properties.inst().getLocalString("changeproperty"),
				mPropDesc.getName(),
				mObject.getName(),
				mPropValue);
		}
	}
}
