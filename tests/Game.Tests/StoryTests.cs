/*
 * Plays a boss dialogue through a click and the skip button. A boss without lines of its own must
 * then fall back to the first common line, wrapped in the same colour tags.
 */
using Xunit;

public class StoryTests : BattleTest
{
	[Fact]
	public void ABossSpeaksItsOwnLinesElseTheCommonOnes()
	{
		StartBattle();
		StoryControl story = Screen<StoryControl>(s => s.control = control);

		StoryControl.bossID = 100011;
		StoryControl.dialoguing = true;
		Run(1.5f);
		Assert.Equal("[ffffff]来者何人！[-]", story.bossDialogue.text);
		Click(story.clickPanel);
		Run(1f);
		Assert.Equal("[ffffff]休要猖狂，看招！[-]", story.playerDialogue.text);
		Click(story.clickSkip);
		Run(1f);
		Assert.False(StoryControl.dialoguing);

		StoryControl.bossID = 100021;
		StoryControl.dialoguing = true;
		Run(3f);
		Assert.Equal("[ffffff]" + GameConfig.dialoguesCommon[0] + "[-]", story.bossDialogue.text);
	}
}
