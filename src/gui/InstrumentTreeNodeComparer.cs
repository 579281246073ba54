/*
 * Orders instrument tree nodes by name without regard to case, for ArrayList.Sort. Both arguments
 * must be InstrumentTreeNode or the casts throw.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using dradevex.util;

namespace dradevex.gui
{
	public class InstrumentTreeNodeComparer : IComparer
	{
		int IComparer.Compare( Object o1, Object o2 )
		{
			InstrumentTreeNode instNode1 = (InstrumentTreeNode)o1;
			InstrumentTreeNode instNode2 = (InstrumentTreeNode)o2;

			CaseInsensitiveComparer caseComparer = new CaseInsensitiveComparer();
			// The name is read from the instrument, not from the node's Text.
			return caseComparer.Compare( instNode1.getName(), instNode2.getName() );
		}
	}
}
