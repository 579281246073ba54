/*
 * Tree node that carries a music pattern and takes its text from the pattern name when created,
 * plus a comparer that orders such nodes case-insensitively by the current pattern name.
 */
using System.Collections;
using System.Windows.Forms;
using dradevex.music;

namespace dradevex.gui
{
	public class PatternTreeNode : TreeNode
	{
		private Pattern mMusicPattern;

		public PatternTreeNode(Pattern pattern, int idx_image, int idx_sel_image):
			base(pattern.getName(), idx_image, idx_sel_image)
		{
			mMusicPattern = pattern;
		}

		public Pattern getPattern()
		{
			return mMusicPattern;
		}

		public string getName()
		{
			return mMusicPattern.getName();
		}
	}

	public class PatternTreeNodeComparer : IComparer
	{
		int IComparer.Compare(object o1, object o2)
		{
			// Casting throws for objects that are not PatternTreeNode.
			PatternTreeNode node1 = (PatternTreeNode) o1;
			PatternTreeNode node2 = (PatternTreeNode) o2;

			CaseInsensitiveComparer cmp = new CaseInsensitiveComparer();
			return cmp.Compare(node1.getName(), node2.getName());
		}
	}
}
