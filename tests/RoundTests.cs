/*
 * Plays whole rounds between hunters and props: damage, win conditions, round timers, the match
 * end, prop model changes, the explosion and the stats panel. Rounds are set up with the GameTest
 * helpers, remote players are simulated with loopback RPCs, and Do commands drive sticks, buttons
 * and the clock.
 */
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	[Fact]
	public void HunterHitsHurtThePropAMissHurtsTheHunterAndNoPropsLeftIsAHunterWin()
	{
		HealthP prop = RoundWithBob(new Vector3(0, 0, 20)).GetComponent<HealthP>();
		Do("wait 1");
		// 03:59 after one second means this mode's clock counts down from four minutes.
		Assert.Equal("03:59", Gui.labelIGMTimer.text);
		Assert.Equal("100", Gui.labelIGMHealth.text);
		// Firing backwards at no prop for 0.1 s costs the hunter 5 health.
		Do("stick 1 0 -1", "wait 0.1", "stick 1");
		Assert.Equal("95", Gui.labelIGMHealth.text);
		Do("stick 1 0 1", "wait 0.5");
		// Hits on the prop in front take it to 75 in 0.5 s and to 0 after 2 s more, which ends the
		// round as a hunter win.
		Assert.Equal(75, prop.health);
		Do("wait 2", "stick 1");
		Assert.Equal(0, prop.health);
		Assert.True(Gui.labelIGMWinMessage.enabled);
		Assert.Equal("[FF5555] Hunter win", Gui.labelIGMWinMessage.text);
		Do("wait 3.1");
		// 3.1 s after the win the next round starts with teams swapped, so the local player
		// carries HealthP and team 1.
		Assert.NotNull(Mine().GetComponent<HealthP>());
		Assert.Equal(1, PhotonNetwork.player.customProperties["Team"]);
	}

	[Fact]
	public void NoHuntersLeftOrTimeOutIsAPropWin()
	{
		RoundWithBob(new Vector3(0, 0, 20));
		Do("stick 1 0 -1", "wait 10", "stick 1");
		Assert.Equal("0", Gui.labelIGMHealth.text);
		Assert.Equal("[55FFFF] Prop win", Gui.labelIGMWinMessage.text);
		// The second game mode has a 2:30 clock: 02:29 at 1.05 s, no result at 150.05 s, and a
		// prop win by 151.05 s.
		Scene.Build();
		Connect();
		Do("click b_MUM_Matchmaking", "click b_GS_NextGamemode", "click b_GS_Next", "click b_MS_Play", "wait 0.5", "click b_RM_Ready", "wait 1.05");
		Assert.Equal("02:29", Gui.labelIGMTimer.text);
		Do("wait 149");
		Assert.False(Gui.labelIGMWinMessage.enabled);
		Do("wait 1");
		Assert.Equal("[55FFFF] Prop win", Gui.labelIGMWinMessage.text);
	}

	[Fact]
	public void FourthRoundIsTheLastRoundAndTheFifthEndsTheMatchWithAnInterstitial()
	{
		Connect();
		Do("click b_MUM_Matchmaking", "click b_GS_NextGamemode", "click b_GS_Next", "click b_MS_Play", "wait 0.5", "click b_RM_Ready");
		// Rounds here take 154 s each: no last-round label after three (462 s), the label after
		// four (616 s), and after the fifth the match ends with one interstitial and the room is
		// left.
		Do("wait 462");
		Assert.False(Gui.labelIGMLastRound.enabled);
		Do("wait 154");
		Assert.True(Gui.labelIGMLastRound.enabled);
		Assert.Equal(0, Scene.Find("Ads").GetComponent<AdmobVNTIS_Interstitial>().shownCount);
		Do("wait 155");
		Assert.Equal(1, Scene.Find("Ads").GetComponent<AdmobVNTIS_Interstitial>().shownCount);
		Assert.Null(PhotonNetwork.room);
		Assert.True(Shown("panelMultiplayerMenu"));
	}

	[Fact]
	public void PropTriggerChangesItsModelForEveryoneAndShowsItsName()
	{
		PropRound();
		Morph morph = Mine().GetComponent<Morph>();
		// Holding the aim stick sideways for 0.5 s switches the prop to its second model and shows
		// its name, and two more short pushes move on to another model.
		Do("stick 1 1 0", "wait 0.5");
		Assert.True(morph.models[1].activeSelf);
		Assert.False(morph.models[0].activeSelf);
		Assert.Equal("Crate", Gui.labelIGMTypeMorph.text);
		Do("stick 1", "wait 0.1", "stick 1 0 1", "wait 0.1", "stick 1", "wait 0.1", "stick 1 0 1", "wait 0.1");
		Assert.Equal("Barrel", Gui.labelIGMTypeMorph.text);
	}

	[Fact]
	public void ActionButtonExplodesThePropHurtingHuntersWithinSeven()
	{
		PhotonPlayer bob = PropRound();
		Health near = Remote(bob, "Hunter", new Vector3(0, 0, 6)).GetComponent<Health>();
		Health far = Remote(bob, "Hunter", new Vector3(0, 0, 8)).GetComponent<Health>();
		GameObject me = Mine();
		// The action zone blows up the prop: the hunter 6 units away drops to 50, the one at 8 is
		// outside the range of 7 and keeps 100, the prop is destroyed and the hunters win.
		Do("zone 2");
		Assert.Equal(50, near.health);
		Assert.Equal(100, far.health);
		Assert.True(me == null);
		Assert.Equal(me.transform.position, GameManager.instance.psE.transform.position);
		Assert.Equal("[FF5555] Hunter win", Gui.labelIGMWinMessage.text);
	}

	[Fact]
	public void StatsShowNamesKillsDeathsAndDeadByTeamWhileHeld()
	{
		PhotonPlayer bob = PropRound();
		Remote(bob, "Hunter", new Vector3(0, 0, 6));
		// Four damage RPCs from the hunter kill the local prop, scoring one kill for that player
		// and one death for the prop.
		for (int i = 0; i < 4; i++)
			LoopbackService.RPC(bob, Mine().GetComponent<PhotonView>(), "DoDamageHp", "Bob", bob.ID);
		// The stats panel shows only while the button is held: hunters in red rows first, props
		// further down, and release hides it.
		Do("press b_IGM_Stats");
		Assert.Equal("[FF5555]Bob", Gui.listPlayerStats[0].username.text);
		Assert.Equal("[FF5555]1", Gui.listPlayerStats[0].kill.text);
		Assert.Equal("", Gui.listPlayerStats[0].alive.text);
		Assert.Equal("[55FFFF]Alice", Gui.listPlayerStats[3].username.text);
		Assert.Equal("[55FFFF]Dead", Gui.listPlayerStats[3].alive.text);
		Assert.Equal("[55FFFF]1", Gui.listPlayerStats[3].death.text);
		Do("release b_IGM_Stats");
		Assert.False(Shown("panelIGMStats"));
	}
}
