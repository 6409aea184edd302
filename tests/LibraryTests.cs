/*
 * Tests the ObjectPool component and the IO serialization helpers without building a game scene,
 * through the same base class so each test gets its own data folder. The pool tests reset the
 * player loop and step simulated time to watch lifetimes run out and destruction take effect. The
 * IO tests write one list of packs in each supported form, read it back with AssertPacks, and
 * check that missing or broken input gives null or false.
 */
using System.Collections.Generic;
using System.IO;
using SolraRix;
using UnityEngine;
using Xunit;

/// <summary>The library parts: ObjectPool and IO.</summary>
public class LibraryTests : SceneTest
{
	// ---- ObjectPool ----

	[Fact]
	public void PoolHandsOutRecyclesAndClearsItsObjects()
	{
		PlayerLoop.Reset();
		GameObject l_holder = new GameObject("Pool");
		ObjectPool l_pool = l_holder.AddComponent<ObjectPool>();
		// The arguments are the template, a lifetime of 0 (none), two objects, the parent, and
		// false, which keeps the pool from growing; compare the growing test, where the last
		// argument is left out.
		l_pool.CreatePool(new GameObject("Bullet"), 0f, 2, l_holder, false);
		// The objects are made up front as inactive children of the holder.
		Assert.Equal(2, l_holder.transform.childCount);
		Assert.False(l_holder.transform.GetChild(0).gameObject.activeSelf);

		GameObject l_first = l_pool.GetObject();
		GameObject l_second = l_pool.GetObject();
		Assert.NotSame(l_first, l_second);
		// With growth off, a pool of two has nothing left after two hand-outs.
		Assert.Null(l_pool.GetObject());

		l_first.SetActive(true);
		l_first.transform.SetParent(null);
		// Recycling undoes what the user changed: it deactivates the object, moves it back under
		// the holder, and makes it the next one handed out.
		l_pool.Recycle(l_first);
		Assert.False(l_first.activeSelf);
		Assert.Same(l_holder.transform, l_first.transform.parent);
		Assert.Same(l_first, l_pool.GetObject());

		// A pooled object goes back to its pool, any other is destroyed
		ObjectPool.DestroyOrRecycle(l_second);
		GameObject l_stray = new GameObject("Stray");
		ObjectPool.DestroyOrRecycle(l_stray);
		// Destruction takes effect at the end of a frame, so one frame runs before the check;
		// Unity's == null then reports the destroyed object.
		PlayerLoop.Frame(0.02f);
		Assert.True(l_stray == null);
		Assert.Same(l_second, l_pool.GetObject());

		l_pool.Recycle(l_second);
		// ClearPool destroys only the objects held by the pool; l_first, still handed out,
		// survives.
		l_pool.ClearPool();
		PlayerLoop.Frame(0.02f);
		Assert.True(l_second == null);
		Assert.False(l_first == null);
	}

	[Fact]
	public void GrowingPoolMakesAnotherObjectWhenEmpty()
	{
		PlayerLoop.Reset();
		GameObject l_holder = new GameObject("Pool");
		ObjectPool l_pool = l_holder.AddComponent<ObjectPool>();
		l_pool.CreatePool(new GameObject("Bullet"), 0f, 1, l_holder);
		GameObject l_first = l_pool.GetObject();
		GameObject l_grown = l_pool.GetObject();
		Assert.NotNull(l_grown);
		Assert.NotSame(l_first, l_grown);
		Assert.Equal(2, l_holder.transform.childCount);
		// The extra object made on demand carries a PoolLink component.
		Assert.NotNull(l_grown.GetComponent<PoolLink>());
	}

	[Fact]
	public void ObjectsComeBackAfterTheLifetimeAndOnlyOnce()
	{
		PlayerLoop.Reset();
		GameObject l_holder = new GameObject("Pool");
		ObjectPool l_pool = l_holder.AddComponent<ObjectPool>();
		l_pool.CreatePool(new GameObject("Spark"), 2f, 1, l_holder, false);
		// Time before the hand-out does not count: the 2-second lifetime starts when the object is
		// taken.
		PlayerLoop.Run(0.5f, 0.1f);
		GameObject l_spark = l_pool.GetObject();
		l_spark.SetActive(true);
		PlayerLoop.Run(1.8f, 0.1f);
		Assert.True(l_spark.activeSelf);
		PlayerLoop.Run(0.3f, 0.1f);
		// 1.8 seconds is under the lifetime and 2.1 seconds is over it, so the object is recycled
		// between the two checks.
		Assert.False(l_spark.activeSelf);

		// Recycled by hand before its time: the automatic recycling doesn't add it twice
		Assert.Same(l_spark, l_pool.GetObject());
		l_pool.Recycle(l_spark);
		PlayerLoop.Run(2.5f, 0.1f);
		Assert.Same(l_spark, l_pool.GetObject());
		// A second entry for the same object would have been handed out here.
		Assert.Null(l_pool.GetObject());

		// Recycled by hand and handed out again: only its new lifetime counts
		l_pool.Recycle(l_spark);
		PlayerLoop.Run(1f, 0.1f);
		Assert.Same(l_spark, l_pool.GetObject());
		l_spark.SetActive(true);
		// 2.5 seconds have passed since the earlier recycle, more than 2, yet the object stays
		// active: only the 1.5 seconds since this hand-out count.
		PlayerLoop.Run(1.5f, 0.1f);
		Assert.True(l_spark.activeSelf);

		// Cleared, then created again without a lifetime
		l_pool.ClearPool();
		l_pool.CreatePool(new GameObject("Spark"), 0f, 1, l_holder, false);
		// After ClearPool, the same component can create a new pool.
		Assert.NotNull(l_pool.GetObject());
	}

	// ---- IO ----

	[Fact]
	public void SerializesToAndFromFileBytesBase64TextAssetAndResource()
	{
		List<CardsPackData> l_packs = new List<CardsPackData> { new CardsPackData { CountryID = "GR-el", PackID = 3 } };
		string l_resources = Path.Combine(m_dataPath, "Resources");
		Directory.CreateDirectory(l_resources);
		Assert.True(IO.SerializeToFile(l_packs, "packs", m_dataPath));
		byte[] l_bytes = IO.SerializeObject(l_packs);
		// The same bytes are written under Resources as Packs.bytes for the resource loader.
		File.WriteAllBytes(Path.Combine(l_resources, "Packs.bytes"), l_bytes);

		string l_root = Resources.RootPath;
		// Resources loads from RootPath here. The finally block puts it back so later tests use
		// the usual root.
		Resources.RootPath = l_resources;
		try
		{
			AssertPacks(IO.DeserializeFromResource<List<CardsPackData>>("Packs"));
		}
		finally
		{
			Resources.RootPath = l_root;
		}
		AssertPacks(IO.DeserializeFromFile<List<CardsPackData>>("packs", m_dataPath));
		AssertPacks(IO.DeserializeFromBytes<List<CardsPackData>>(l_bytes));
		AssertPacks(IO.DeserializeFromString<List<CardsPackData>>(IO.SerializeObjectToString(l_packs)));
		AssertPacks(IO.DeserializeFromAsset<List<CardsPackData>>(new TextAsset(l_bytes)));
	}

	[Fact]
	public void MissingOrUnreadableFilesGiveNothing()
	{
		Assert.Null(IO.DeserializeFromFile<List<CardsPackData>>("absent", m_dataPath));
		File.WriteAllText(Path.Combine(m_dataPath, "broken"), "not a serialized object");
		Assert.Null(IO.DeserializeFromFile<List<CardsPackData>>("broken", m_dataPath));
		Assert.Null(IO.DeserializeFromResource<List<CardsPackData>>("Absent"));
		// A missing folder makes SerializeToFile return false; the test only gets there if no
		// exception escapes.
		Assert.False(IO.SerializeToFile(new List<CardsPackData>(), "packs", Path.Combine(m_dataPath, "no-such-folder")));
	}

	/// <summary>
	/// Checks that the single pack came back with its two fields.
	/// </summary>
	static void AssertPacks(List<CardsPackData> p_packs)
	{
		Assert.Single(p_packs);
		Assert.Equal("GR-el", p_packs[0].CountryID);
		Assert.Equal(3, p_packs[0].PackID);
	}
}
