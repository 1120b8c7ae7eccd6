using UnityEngine;
using Xunit;

public class MenuTests : Game {
	[Fact]
	public void PlayLoadsTheFloorAndQuitEnds() {
		string show = Play.Show();
		Assert.Contains("\"1 Play\"", show);
		Assert.Contains("\"4 Quit\"", show);
		Enter();
		show = Play.Show();
		Assert.Contains("time runs", show);
		Assert.Contains("text hlth: 6/6", show);
		Do("press Pause");
		Click("4 Quit");
		Assert.True(Play.Over);
	}
}
