/*
 * Checks the save files. One test stores a profile and its progress through DataManager and reads
 * them back through a newly created instance. The other plants a serialized ArrayList as a profile
 * file and expects Load to throw SerializationException.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class PersistenceTests
{
	[Fact]
	public void ProfileAndProgressSurviveARestart()
	{
		using TestGame game = new TestGame();
		DataManager data = DataManager.instance;
		data.username[0] = "Ann";
		data.userNameExist[0] = true;
		data.activeUser = "Ann";
		data.CreateFile("Ann");
		data.stars[2, 4] = 3;
		data.unlock[2, 5] = true;
		data.currentScore = 1730;
		data.Save();
		data.SaveUser();

		// Resetting the engine drops the old singleton, so the fresh instance can only know these
		// values from disk.
		Engine.Reset();
		DataManager fresh = DataManager.instance;
		Assert.NotSame(data, fresh);
		Assert.Equal("Ann", fresh.activeUser);
		Assert.Equal("Ann", fresh.username[0]);
		Assert.Equal(3, fresh.stars[2, 4]);
		Assert.True(fresh.unlock[2, 5]);
		Assert.Equal(1730, fresh.currentScore);
	}

	[Fact]
	public void ASaveFileHoldingAnotherTypeIsRefused()
	{
		using TestGame game = new TestGame();
		using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, "Eve.dat")))
#pragma warning disable SYSLIB0011
			new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { 1 });
#pragma warning restore SYSLIB0011
		Assert.Throws<SerializationException>(() => DataManager.instance.Load("Eve"));
	}
}
