/*
 * Exercises the helper libraries directly, mostly without launching the scene. It covers score
 * persistence, language fallback, the class pool, pooled game objects, list shuffling and a button
 * colour tween driven frame by frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using Lean;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LibraryTests : Host
{
    [Fact]
    public void ScoresAreSavedAndLoadedAndOtherFilesLeftAlone()
    {
        Scores.Data = new ScoreData { score = 3, storyHighestLevel = 4, accuracyScore = 5, robotFrenzyScore = 6, killedDonalds = 7 };
        Scores.Save();
        Scores.Data = new ScoreData();
        Scores.Load();
        Assert.Equal(new[] { 3, 4, 5, 6, 7 }, new[] { Scores.Data.score, Scores.Data.storyHighestLevel, Scores.Data.accuracyScore, Scores.Data.robotFrenzyScore, Scores.Data.killedDonalds });

        string file = Path.Combine(dataPath, "gamedatatrump.gd");
        // A file of 24 zero bytes, and then the same file cut to 20 bytes, must both leave the
        // earlier Data in place, so Load keeps the current scores when the file cannot be read
        // back.
        File.WriteAllBytes(file, new byte[24]);
        Scores.Load();
        Assert.Equal(3, Scores.Data.score);
        File.WriteAllBytes(file, File.ReadAllBytes(file).Take(20).ToArray());
        Scores.Load();
        Assert.Equal(3, Scores.Data.score);
    }

    [Fact]
    public void LanguageFallsBackToSpanishAndUnknownIdsReadEmpty()
    {
        // An id the manager does not know must fall back to Spanish, and a text id with no entry
        // reads as an empty string.
        LanguageManager.SetLanguage(9);
        Assert.Equal(LanguageManager.SPANISH, LanguageManager.GetLanguage());
        Assert.Equal("Oleada ", LanguageManager.GetText(LanguageKey.Wave));
        Assert.Equal("", LanguageManager.GetText(99));
    }

    class Item { }

    [Fact]
    public void ClassPoolReusesTheLastOrFirstMatchingInstance()
    {
        Item a = new Item(), b = new Item(), spawned = null;
        LeanClassPool<Item>.Despawn(a);
        LeanClassPool<Item>.Despawn(b);
        // The null despawn must not be stored: after a and b are taken, the pool returns null.
        LeanClassPool<Item>.Despawn(null);
        // The predicate picks a even though b was despawned later, and the second callback
        // receives the same instance that Spawn returns.
        Assert.Same(a, LeanClassPool<Item>.Spawn(i => i == a, i => spawned = i));
        Assert.Same(a, spawned);
        // Without a predicate the pool hands back b, the most recently despawned item still
        // present.
        Assert.Same(b, LeanClassPool<Item>.Spawn());
        Assert.Null(LeanClassPool<Item>.Spawn());
    }

    [Fact]
    public void SimplePoolingReusesItsCloneWhichLosesItsVelocity()
    {
        GameObject prefab = new GameObject("Crate", typeof(Rigidbody2D), typeof(LeanPooledRigidbody2D), typeof(Rigidbody), typeof(LeanPooledRigidbody));
        SimplePooling pooling = new GameObject("Spawner", typeof(SimplePooling)).GetComponent<SimplePooling>();
        pooling.Prefab = prefab;
        pooling.SpawnPrefab();
        GameObject clone = GameObject.Find("Crate(Clone)");
        // The spawner places the clone somewhere with x between -6 and 6.
        Assert.InRange(clone.transform.position.x, -6, 6);
        clone.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 1);
        clone.GetComponent<Rigidbody>().angularVelocity = new Vector3(1, 1, 1);

        // Despawning deactivates the clone, and the pooled rigidbody components zero its 2D
        // velocity and 3D angular velocity, so a reused clone starts still.
        pooling.DespawnPrefab();
        Assert.False(clone.activeSelf);
        Assert.Equal(Vector2.zero, clone.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(Vector3.zero, clone.GetComponent<Rigidbody>().angularVelocity);
        pooling.SpawnPrefab();
        // Find only sees active objects, so finding the same clone again shows the second spawn
        // reused it rather than instantiating a new one.
        Assert.Same(clone, GameObject.Find("Crate(Clone)"));
    }

    [Fact]
    public void ShuffleKeepsTheItemsInAnotherOrder()
    {
        List<int> items = Enumerable.Range(1, 10).ToList();
        items.Shuffle();
        // With the fixed seed from Host the order must change, while sorting back to 1 to 10
        // proves nothing was lost or duplicated.
        Assert.NotEqual(Enumerable.Range(1, 10), items);
        Assert.Equal(Enumerable.Range(1, 10), items.OrderBy(i => i));
    }

    [Fact]
    public void DOColorFullFadesTheButtonImageAndItsTextAfterTheDelay()
    {
        Button button = new GameObject("Button", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
        Text text = new GameObject("Label", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        text.transform.parent = button.transform;
        Color clear = new Color(0, 0, 0, 0);
        button.DOColorFull(clear, 1, Ease.Linear, 0.5f);
        // The first 20 frames must still fall inside the 0.5 delay, so the image stays white.
        for (int i = 0; i < 20; i++)
            PlayerLoop.Frame();
        Assert.Equal(Color.white, button.image.color);
        // The next 60 frames must finish the tween, and the child Text fades along with the button
        // image.
        for (int i = 0; i < 60; i++)
            PlayerLoop.Frame();
        Assert.Equal(clear, button.image.color);
        Assert.Equal(clear, text.color);
    }
}
