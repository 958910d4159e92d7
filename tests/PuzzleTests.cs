/*
 * The tests play the host for each puzzle, as the example does: they build the scene through
 * Scene.Build, advance time with Host.Run and tap through Scene.Tap. They then check which objects
 * are shown, whether the panel is still active, and whether "room" survived. Each tap is followed
 * by enough frames for its tweens to end. The tweens, the behaviour list, Time and
 * gameSceneManager.instance are static, so every build adds to state that all the tests share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests run one at a time on the stand-in's shared frames.
public class PuzzleTests
{
    /// <summary>
    /// Every row and column sums to 34, the shudu's ansNumb: for example 16+3+2+13 across and
    /// 16+5+9+4 down.
    /// </summary>
    static readonly int[] square = { 16, 3, 2, 13, 5, 10, 11, 8, 9, 6, 7, 12, 4, 15, 14, 1 };

    /// <summary>
    /// One second lets the panel start and finish its 0.3 s scale-in before the test taps anything.
    /// </summary>
    static GameObject Show(string name, string selected = "LookItem_key")
    {
        GameObject panel = Scene.Build(name, selected);
        Host.Run(1);
        return panel;
    }

    static void Tap(GameObject panel, params string[] paths)
    {
        foreach (string path in paths)
        {
            Scene.Tap(panel, path);
            Host.Run(1);
        }
    }

    /// <summary>
    /// This reads activeSelf, so it still answers for an object whose panel has closed.
    /// </summary>
    static bool Shown(GameObject panel, string path)
    {
        return Scene.Find(panel, path).gameObject.activeSelf;
    }

    static bool RoomShown(GameObject panel)
    {
        return panel.transform.parent.Find("room").gameObject.activeSelf;
    }

    /// <summary>
    /// The value is the name of the first shown child, or 0 when none is shown.
    /// </summary>
    static int Value(GameObject panel, int tile)
    {
        Transform t = Scene.Find(panel, "btn/" + tile);
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                return int.Parse(t.GetChild(i).gameObject.name);
            }
        }
        return 0;
    }

    [Fact]
    public void ShuduSelectsDeselectsAndSwapsTiles()
    {
        GameObject panel = Show("changePosOP_shudu");
        SortedSet<int> values = new SortedSet<int>();
        for (int tile = 1; tile <= 16; tile++)
        {
            values.Add(Value(panel, tile));
        }
        // Sixteen different values with a smallest of 1 mean every tile shows a value after the
        // shuffle, with no value repeated.
        Assert.Equal(16, values.Count);
        Assert.Equal(1, values.Min);
        Tap(panel, "btn/5");
        Assert.True(Shown(panel, "seleRoot/5"));
        Tap(panel, "btn/5");
        Assert.False(Shown(panel, "seleRoot/5"));
        int five = Value(panel, 5);
        int nine = Value(panel, 9);
        // With 5 no longer selected, tapping 9 only selects it; tapping 5 next swaps the two
        // values and clears the marker on 9.
        Tap(panel, "btn/9");
        Assert.True(Shown(panel, "seleRoot/9"));
        Assert.Equal(five, Value(panel, 5));
        Tap(panel, "btn/5");
        Assert.Equal(nine, Value(panel, 5));
        Assert.Equal(five, Value(panel, 9));
        Assert.False(Shown(panel, "seleRoot/9"));
    }

    [Fact]
    public void ShuduOpensOnlyWhenEveryRowAndColumnSums()
    {
        // Tile 2 shares tile 1's row, tile 5 its column: swapping either away from the square keeps
        // one direction's sums and breaks the other's.
        foreach (string other in new[] { "btn/2", "btn/5" })
        {
            GameObject panel = Show("changePosOP_shudu");
            // Start has already laid out the tiles, so the list is overwritten in place with the
            // magic square before any tap.
            List<int> numb = panel.GetComponent<changePosOP_shudu>().numb;
            numb.Clear();
            numb.AddRange(square);
            // The first swap breaks the square and the panel stays; the same swap again restores
            // it, and the panel closes while "room" stays shown.
            Tap(panel, "btn/1", other);
            Assert.True(panel.activeSelf);
            Tap(panel, "btn/1", other);
            Assert.False(panel.activeSelf);
            Assert.True(RoomShown(panel));
        }
    }

    [Fact]
    public void ShuduShuffleCanKeepATwoTileOrder()
    {
        bool kept = false;
        for (int i = 0; i < 40 && !kept; i++)
        {
            GameObject panel = Scene.Build("changePosOP_shudu", "x");
            panel.GetComponent<changePosOP_shudu>().numb = new List<int> { 1, 2 };
            // 0.02 s rounds to one frame, enough for Start to shuffle the two numbers; up to 40
            // builds are tried for one that leaves value 1 on tile 1.
            Host.Run(0.02f);
            kept = Shown(panel, "btn/1/1");
        }
        Assert.True(kept);
    }

    [Fact]
    public void Chose1to2ShowsOneRandomPicture()
    {
        HashSet<bool> firstShown = new HashSet<bool>();
        for (int i = 0; i < 20; i++)
        {
            // No frame is run, so the picture is chosen while Build activates the panel; over 20
            // builds both choices must come up.
            GameObject panel = Scene.Build("chose1to2", "x");
            Assert.NotEqual(Shown(panel, "1"), Shown(panel, "2"));
            firstShown.Add(Shown(panel, "1"));
        }
        Assert.Equal(2, firstShown.Count);
    }

    [Fact]
    public void ClickByOneByLightsEachTapAndOpensInOrder()
    {
        GameObject panel = Show("click_by_one_by");
        Tap(panel, "btn/3", "btn/1");
        Assert.True(Shown(panel, "btn/3/light"));
        Assert.True(Shown(panel, "btn/1/light"));
        Assert.False(Shown(panel, "btn/2/light"));
        Tap(panel, "btn/2");
        Assert.False(panel.activeSelf);
        Assert.True(RoomShown(panel));
    }

    [Theory]
    [InlineData("click_by_one_by")]
    [InlineData("click_by_one_by1")]
    [InlineData("click_by_one_by2")]
    [InlineData("click_by_one_by4")]
    [InlineData("click_by_one_by_move")]
    public void WrongTapRestartsTheSequence(string name)
    {
        GameObject panel = Show(name);
        // 5 breaks the order after 3 and 1, so the following 2 opens nothing; 3, 1, 2 from the
        // start then closes the panel.
        Tap(panel, "btn/3", "btn/1", "btn/5", "btn/2");
        Assert.True(panel.activeSelf);
        Tap(panel, "btn/3", "btn/1", "btn/2");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void ClickByOneBy2FlashesItsLight()
    {
        GameObject panel = Show("click_by_one_by2");
        Scene.Tap(panel, "btn/1");
        Host.Run(0.4f);
        Assert.True(Shown(panel, "btn/1/light"));
        // After 0.4 s the light is about half faded in, checked to one decimal place, and by 0.9 s
        // it is hidden again.
        Assert.Equal(0.5, Scene.Find(panel, "btn/1/light").GetComponent<Image>().color.a, 1);
        Host.Run(0.5f);
        Assert.False(Shown(panel, "btn/1/light"));
    }

    [Fact]
    public void ClickByOneBy3TiltsTickAndIgnoresOtherButtons()
    {
        GameObject panel = Show("click_by_one_by3");
        Transform tick = Scene.Find(panel, "Tick");
        Scene.Tap(panel, "btn/1");
        Host.Run(0.25f);
        // A quarter second into the tilt the Tick is at about -15 degrees; one second after the
        // tap it is back at 0.
        Assert.Equal(-15, tick.localEulerAngles.z, 0);
        Host.Run(0.75f);
        Assert.Equal(0, tick.localEulerAngles.z);
        // With the answer 2, 1, 2, the 3 neither counts nor restarts the sequence, so 2, 3, 1
        // stays open and the next 2 completes it.
        Tap(panel, "btn/2", "btn/3", "btn/1");
        Assert.True(panel.activeSelf);
        Tap(panel, "btn/2");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void ClickByOneBy4KeepsLightsUntilAWrongTap()
    {
        GameObject panel = Show("click_by_one_by4");
        Tap(panel, "btn/3", "btn/1");
        Assert.True(Shown(panel, "btn/3/light"));
        Assert.True(Shown(panel, "btn/1/light"));
        // A wrong digit turns every light off, and the sequence can then be entered again from its
        // start.
        Tap(panel, "btn/7");
        for (int i = 0; i <= 9; i++)
        {
            Assert.False(Shown(panel, "btn/" + i + "/light"));
        }
        Tap(panel, "btn/3", "btn/1", "btn/2");
        Assert.True(Shown(panel, "btn/2/light"));
    }

    [Fact]
    public void ClickByOneBy4RestartsWhenItCannotOpen()
    {
        GameObject panel = Show("click_by_one_by4");
        // Calling onOpen closes the panel and marks it open; after the panel is shown again, a
        // correct sequence cannot open it, so the next 3 starts a new sequence with only its own
        // light on.
        panel.GetComponent<click_by_one_by4>().onOpen();
        Host.Run(1);
        panel.SetActive(true);
        Tap(panel, "btn/3", "btn/1", "btn/2", "btn/3");
        Assert.True(Shown(panel, "btn/3/light"));
        Assert.False(Shown(panel, "btn/2/light"));
    }

    [Fact]
    public void ClickByOneByMoveRaisesAndDropsTheButton()
    {
        GameObject panel = Show("click_by_one_by_move");
        Transform button = Scene.Find(panel, "btn/4");
        Scene.Tap(panel, "btn/4");
        Host.Run(0.2f);
        // Two tenths of a second after the tap the button is near 98, and half a second after it
        // rests at -21.
        Assert.Equal(98, button.localPosition.y, 0);
        Host.Run(0.3f);
        Assert.Equal(-21, button.localPosition.y);
    }

    [Fact]
    public void ColorChangeFadesBothTargetsThenOpensOnce()
    {
        GameObject panel = Show("colorChange");
        // After one second of the 1.5 s fade, both alphas are at two thirds, about 0.67.
        Assert.Equal(0.67, Scene.Find(panel, "image").GetComponent<Image>().color.a, 2);
        Assert.Equal(0.67, Scene.Find(panel, "sprite").GetComponent<SpriteRenderer>().color.a, 2);
        Host.Run(1);
        Assert.False(panel.activeSelf);
        Assert.False(panel.GetComponent<colorChange>().GetCanOp());
        // Both fades call onOpen; the second must close nothing more.
        Assert.True(RoomShown(panel));
        // A later onOpen returns at once because the puzzle is already open, so "room" stays
        // shown.
        panel.GetComponent<colorChange>().onOpen();
        Host.Run(1);
        Assert.True(RoomShown(panel));
    }

    [Fact]
    public void CommonShowLookShowsTheItemThenReturns()
    {
        GameObject panel = Scene.Build("common_show_look", "LookItem_key");
        // The return button is still hidden at 0.1 s and is shown by 0.4 s.
        Host.Run(0.1f);
        Assert.False(Shown(panel, "return"));
        Host.Run(0.3f);
        Assert.True(Shown(panel, "return"));
        Transform image = Scene.Find(panel, "image");
        Assert.Equal("LookItem_key", image.GetComponent<Image>().sprite.name);
        // The sprite is loaded by the selected object's name, and its width of 120 is read from
        // the picture file.
        Assert.Equal(120, image.GetComponent<Image>().size.x);
        Assert.Equal(1, image.localScale.x);
        Tap(panel, "return");
        Assert.False(panel.activeSelf);
        Assert.True(RoomShown(panel));
    }

    [Fact]
    public void CommonShowLookLoadsNoSpriteForOtherSelections()
    {
        foreach (string selected in new[] { "note", "LookItem_none" })
        {
            GameObject panel = Show("common_show_look", selected);
            // Neither selection gives the image any sprite.
            Assert.Null(Scene.Find(panel, "image").GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void LastPanelClosesOnlyTheTopPanel()
    {
        GameObject panel = Show("chose1to2");
        // The animated close takes 0.3 s: the panel is still active at 0.2 s, and by 0.4 s it is
        // hidden with its scale back at 1.
        gameSceneManager.instance.lastPanel(true, false);
        Host.Run(0.2f);
        Assert.True(panel.activeSelf);
        Host.Run(0.2f);
        Assert.False(panel.activeSelf);
        Assert.Equal(1, panel.transform.localScale.x);
        Assert.True(RoomShown(panel));
        // With the puzzle hidden, "room" is now the last active child, so an immediate close hides
        // it.
        gameSceneManager.instance.lastPanel(false, false);
        Assert.False(RoomShown(panel));
    }
}
