/*
 * Holds the chapter number for a chapter-finished step; ChapterID is a plain int that stays 0
 * unless assigned, and Type is fixed.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_TutorialChapterFinished : ANavigationActionParam
	{
		public int ChapterID { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.TutorialChapterFinished; } }
	}
}
