/*
 * Drives the game from its title screen through the instructions and story screens into play,
 * clicking drawn buttons by texture name. It then checks that play began: state in game, title
 * music stopped, gameplay and ambient audio raised, the level manager enabled and robots present.
 */
using com.aquiris.math;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void TitleFlowStartsTheGame()
	{
		Play.Arena();
		Assert.Equal(GameStates.INTRO, ActionEngine.instance.gameState);
		Assert.True(Play.Drawn("tInicial_background"));
		// A button of text alone takes a width as the menus' sprite buttons do.
		new RolloverButton("Play", GUIManager.GetFont("DieppeBold Oblique_20"), new XColor(255, 255, 255), new XColor(153, 167, 116)).width = 100;
		Play.ClickDrawn("bt_play_normal");
		// Each wait gives the screen change time to finish before the next drawn check.
		Play.Wait(1.5f);
		Assert.True(Play.Drawn("janela_instructions"));
		Play.ClickDrawn("bt_continue_normal");
		Play.Wait(1.5f);
		Assert.True(Play.Drawn("background_historia1"));
		Play.ClickDrawn("bt_play_normal_history");
		Play.Wait(2.5f);

		Assert.Equal(GameStates.IN_GAME, ActionEngine.instance.gameState);
		Assert.False(ActionEngine.instance.trilhas.isPlaying);
		Assert.True(ActionEngine.instance.gamePlayTrack.audio.volume >= 0.5f);
		Assert.True(ActionEngine.instance.ambientSound.audio.volume >= 1f);
		Assert.True(LevelManager.instance.enabled);
		Assert.NotEmpty(Play.Robots());
	}
}
