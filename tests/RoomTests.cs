/*
 * Covers the waiting room before a round: the ready list, both chats with their cooldown and the
 * kick-AFK vote. Other players are simulated by joining them and sending their RPCs through the
 * loopback service, so the local client acts as master and answers their requests.
 */
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
	[Fact]
	public void ReadyListFillsTurnsGreenAndStartsTheRoundWhenAllAreReady()
	{
		PlayMap(0);
		PhotonPlayer bob = Join("Bob", false);
		Assert.Equal("Alice", Gui.listPlayerReadyInfo[0].playerLabelUsername.text);
		Assert.Equal("Bob", Gui.listPlayerReadyInfo[1].playerLabelUsername.text);
		Do("click b_RM_Ready");
		Assert.Equal(Color.green, Gui.listPlayerReadyInfo[0].playerReadySprite.color);
		Assert.Equal(Color.red, Gui.listPlayerReadyInfo[1].playerReadySprite.color);
		// One row is still red, so no round has started and there is no controlled player yet.
		Assert.Null(ControlGame.instance.player);
		// The second player's ready request reaches the master as an RPC; with everyone ready the
		// round starts and the room is closed and hidden.
		LoopbackService.RPC(bob, NetworkRPC.instance.myPV, "AskMasterForChangeMyReadyState");
		Assert.True(Shown("panelIGMenu"));
		Assert.False(Shown("panelPlayerReady"));
		Assert.NotNull(Mine().GetComponent<Health>());
		Assert.False(PhotonNetwork.room.visible);
		Assert.False(PhotonNetwork.room.open);
	}

	[Fact]
	public void ChatSendsNameAndTextOncePerCooldownAndNoEmptyLine()
	{
		PlayMap(0);
		Do("type in_LP_RoomChat hello", "enter in_LP_RoomChat", "type in_LP_RoomChat again", "enter in_LP_RoomChat");
		// The second message falls inside the cooldown and is not sent; after 0.35 s the kept text
		// goes out, and the extra enter adds no line.
		Assert.Equal(new[] { "[-]Alice[-] : hello" }, Gui.chatRoom.lines);
		Do("wait 0.35", "enter in_LP_RoomChat", "enter in_LP_RoomChat");
		Assert.Equal("[-]Alice[-] : again", Gui.chatRoom.lines[1]);
		Assert.Equal(2, Gui.chatRoom.lines.Count);
		// The in-game chat keeps its own list, apart from the room chat.
		Do("click b_RM_Ready", "type in_IGM_Chat gg", "enter in_IGM_Chat", "wait 0.35", "enter in_IGM_Chat");
		Assert.Equal(new[] { "[-]Alice[-] : gg" }, Gui.chat.lines);
	}

	[Fact]
	public void ThreeKickVotesCountDownAndKickThoseNotReady()
	{
		PlayMap(0);
		PhotonPlayer bob = Join("Bob", true), carol = Join("Carol", true);
		// The local player's two clicks count as one vote, leaving two more needed, which the two
		// RPCs supply.
		Do("click b_RM_KickAfk", "click b_RM_KickAfk");
		Assert.Contains("[FF5555]Alice Want to Kick AFK", Gui.chatRoom.lines);
		Assert.Contains("Require 2 more player click on the button for kick afk", Gui.chatRoom.lines);
		Assert.Contains("Wait for other players to press kick button", Gui.chatRoom.lines);
		LoopbackService.RPC(bob, NetworkRPC.instance.myPV, "AskKick");
		LoopbackService.RPC(carol, NetworkRPC.instance.myPV, "AskKick");
		Assert.Contains("[FF5555]Alice you have 10 seconds before kick. Click ready!", Gui.chatRoom.lines);
		// The countdown starts at 10 and still reads 1 after 9.5 s; 3 s later the player who is
		// not ready is kicked to the multiplayer menu.
		Do("wait 9.5");
		Assert.Contains("[FF5555]Alice you have 1 seconds before kick. Click ready!", Gui.chatRoom.lines);
		Assert.NotNull(PhotonNetwork.room);
		Do("wait 3");
		Assert.Null(PhotonNetwork.room);
		Assert.True(Shown("panelMultiplayerMenu"));
	}

	[Fact]
	public void ReadyDuringTheCountdownIsNotKicked()
	{
		PlayMap(0);
		PhotonPlayer bob = Join("Bob", false), carol = Join("Carol", false);
		Do("click b_RM_KickAfk");
		LoopbackService.RPC(bob, NetworkRPC.instance.myPV, "AskKick");
		LoopbackService.RPC(carol, NetworkRPC.instance.myPV, "AskKick");
		// Clicking ready one second into the countdown is announced in the room chat and stops the
		// kick, so the room is still there after 11 s.
		Do("wait 1", "click b_RM_Ready", "wait 11");
		Assert.Contains("[FF5555]Alice is now ready ", Gui.chatRoom.lines);
		Assert.NotNull(PhotonNetwork.room);
	}
}
