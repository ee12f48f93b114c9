/*
 * Plays level_1 from start to finish: after 1.5 seconds a bullet is fired at the monster, and the
 * collision destroys the monster and scores 1000. Five seconds later the score is 2000, three
 * stars are saved, level_2 is opened as -1 and the board plays winBoard_3star.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void BulletFiredAtTheMonsterClearsTheLevelWithStarsAndOpensTheNext()
	{
		Load("level_1");
		Host.Run(1.5f);
		GameObject monster = Find("monster");
		Fire(monster.transform.position);
		GameObject bullet = GameObject.FindWithTag("Bullet");
		Assert.True(bullet.GetComponent<Rigidbody2D>().velocity.x > 0);
		Collide(bullet, monster, Vector2.up);
		Host.Frame();
		Assert.False(monster);
		Assert.Equal("1000", Text("getScoreLabel"));
		Host.Run(5);
		Assert.Equal("2000", Text("getScoreLabel"));
		Assert.Equal(3, PlayerPrefs.GetInt("level_1"));
		Assert.Equal(-1, PlayerPrefs.GetInt("level_2"));
		Assert.Equal("winBoard_3star", Find("LevelClearLayerNew(Clone)").GetComponent<Animator>().PlayingState);
	}
}
