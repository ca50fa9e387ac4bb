/*
 * Tests for components that no example scene holds. Each test builds a small scene through
 * Play.Scene, which registers a scene named Test from the callback, loads it and runs one 0.02 s
 * frame before the asserts. Box places an object at a given x with a BoxCollider2D, so clicks on
 * it can be tested. The stub's boxes are 1 by 1 by default and centred on the position, so a click
 * more than half a unit away misses. Input drives walking and clicks, and Engine.Run advances
 * time.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The pieces that no example scene holds, each in a small scene of the test's own
public class PieceTests
{
    /// <summary>
    /// With the default 1×1 size, a box at x covers x - 0.5 to x + 0.5.
    /// </summary>
    static GameObject Box(string name, float x)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, 0, 0);
        box.AddComponent<BoxCollider2D>();
        return box;
    }

    [Fact]
    public void SlidersStartAtTheMixerLevelsAndSetThemInDecibels()
    {
        var mixer = new AudioMixer();
        mixer.SetFloat("Master", -20);
        // No level is set for Music.
        mixer.SetFloat("Effects", -40);
        AudioController audio = null;
        Play.Scene(() =>
        {
            audio = new GameObject("Audio").AddComponent<AudioController>();
            audio.audioMixer = mixer;
            audio.masterVolumeSlider = audio.gameObject.AddComponent<Slider>();
            audio.musicVolumeSlider = new GameObject("Music").AddComponent<Slider>();
            audio.efxVolumeSlider = new GameObject("Effects").AddComponent<Slider>();
        });
        // The sliders are expected to start at 10^(dB/20): -20 dB gives 0.1 and -40 dB gives 0.01.
        // The unset Music slider is expected at 1.
        Assert.Equal(0.1f, audio.masterVolumeSlider.value, 4);
        Assert.Equal(1f, audio.musicVolumeSlider.value, 4);
        Assert.Equal(0.01f, audio.efxVolumeSlider.value, 4);

        audio.masterVolumeSlider.value = 0.5f;
        audio.musicVolumeSlider.value = 0.1f;
        audio.efxVolumeSlider.value = 1f;
        mixer.GetFloat("Master", out float master);
        mixer.GetFloat("Music", out float music);
        mixer.GetFloat("Effects", out float effects);
        // Moving a slider is expected to write 20·log10(value) decibels to its mixer group: 0.5
        // gives -6.0206, 0.1 gives -20 and 1 gives 0.
        Assert.Equal(-6.0206f, master, 3);
        Assert.Equal(-20f, music, 3);
        Assert.Equal(0f, effects, 3);
    }

    [Fact]
    public void PanelsToggleThroughPanelToggleTheirButtonAndASpriteClick()
    {
        GameObject panel = null, exitPanel = null;
        Button button = null;
        Play.Scene(() =>
        {
            // A Camera is added so that Camera.main finds one. Its stub maps screen points to the
            // same world points.
            new GameObject("Camera").AddComponent<Camera>();
            panel = new GameObject("Panel");
            button = new GameObject("Button").AddComponent<Button>();
            button.gameObject.AddComponent<TogglePanel>().panelToToggle = panel;
            exitPanel = new GameObject("Exit panel");
            exitPanel.SetActive(false);
            // The exit box sits at x 5 and holds the exit panel, which starts hidden.
            Box("Exit", 5).AddComponent<SpriteButton>().ExitPanel = exitPanel;
        });
        // This PanelToggle is created after the scene loaded. Its first toggle is expected to hide
        // the active panel, and the button's TogglePanel to show it again.
        new GameObject("Toggle").AddComponent<PanelToggle>().TogglePanel(panel);
        Assert.False(panel.activeSelf);
        button.Click();
        Assert.True(panel.activeSelf);

        // A click at 0 misses the exit box, which spans 4.5 to 5.5, so the exit panel stays
        // hidden.
        Input.Click(new Vector3(0, 0, 0));
        Engine.Run(0.02f);
        Assert.False(exitPanel.activeSelf);
        Input.Click(new Vector3(5, 0, 0));
        Engine.Run(0.02f);
        Assert.True(exitPanel.activeSelf);
    }

    [Fact]
    public void ScrollingPanelOpensScrollsAndClosesItself()
    {
        AutoScrollClosePanel scroll = null;
        RectTransform content = null;
        Play.Scene(() =>
        {
            scroll = new GameObject("Scroller").AddComponent<AutoScrollClosePanel>();
            scroll.ParentPanel = new GameObject("Parent");
            scroll.ParentPanel.SetActive(false);
            content = new GameObject("Content").AddComponent<RectTransform>();
            scroll.panelToClose = content.gameObject;
            scroll.scrollText = new GameObject("Text");
            scroll.duration = 2;
        });
        scroll.TogglePanel();
        Assert.True(scroll.ParentPanel.activeSelf && scroll.scrollText.activeSelf);
        // With a duration of 2, the content is expected still at 0 after 0.9 s and near 100 after
        // 3.1 s, with the parent panel still showing. One more second is expected to close both
        // the parent and the text.
        Engine.Run(0.9f);
        Assert.Equal(0, content.anchoredPosition.y);
        Engine.Run(2.2f);
        Assert.InRange(content.anchoredPosition.y, 99f, 102f);
        Assert.True(scroll.ParentPanel.activeSelf);
        Engine.Run(1f);
        Assert.False(scroll.ParentPanel.activeSelf || scroll.scrollText.activeSelf);

        scroll.TogglePanel();
        // Two toggles in a row are expected to leave both hidden, so the second toggle closes what
        // the first opened.
        scroll.TogglePanel();
        Assert.False(scroll.ParentPanel.activeSelf || scroll.scrollText.activeSelf);
    }

    [Fact]
    public void DraggedItemIsDimmedClickThroughAndMovesByTheScaledDelta()
    {
        DraggableItem item = null;
        Play.Scene(() =>
        {
            var canvas = new GameObject("Canvas").AddComponent<Canvas>();
            // A scale of 2 is expected to halve the pointer delta, so (10, 4) moves the item by
            // (5, 2).
            canvas.scaleFactor = 2;
            item = new GameObject("Item").AddComponent<DraggableItem>();
            item.gameObject.AddComponent<RectTransform>();
            item.transform.SetParent(canvas.transform);
            item.gameObject.AddComponent<CanvasGroup>();
        });
        var group = item.GetComponent<CanvasGroup>();
        var drag = new PointerEventData { delta = new Vector2(10, 4) };
        item.OnBeginDrag(drag);
        // While dragged, the item is expected at alpha 0.6 and not blocking raycasts; ending the
        // drag restores 1 and true.
        Assert.Equal((0.6f, false), (group.alpha, group.blocksRaycasts));
        item.OnDrag(drag);
        Assert.Equal((5f, 2f), (item.GetComponent<RectTransform>().anchoredPosition.x, item.GetComponent<RectTransform>().anchoredPosition.y));
        item.OnEndDrag(drag);
        Assert.Equal((1f, true), (group.alpha, group.blocksRaycasts));
    }

    [Fact]
    public void HackerAndSecurityTokenVanishWhenClicked()
    {
        Hacker hacker = null;
        SecurityToken token = null;
        Play.Scene(() =>
        {
            hacker = Box("Hacker", 0).AddComponent<Hacker>();
            token = Box("Token", 3).AddComponent<SecurityToken>();
        });
        // The hacker is at 0 and the token at 3, so their boxes do not overlap and the first click
        // is expected to remove only the hacker.
        Input.Click(new Vector3(0, 0, 0));
        Engine.Run(0.02f);
        Assert.True(hacker == null);
        Assert.False(token == null);
        Input.Click(new Vector3(3, 0, 0));
        Engine.Run(0.02f);
        Assert.True(token == null);
    }

    [Fact]
    public void PlayerControllerMovesWithinItsBounds()
    {
        PlayerController player = null;
        Play.Scene(() =>
        {
            player = new GameObject("Player").AddComponent<PlayerController>();
            player.boundaryMin = new Vector2(-1, -1);
            // The bounds are -1 to 1 on both axes.
            player.boundaryMax = new Vector2(1, 1);
        });
        Play.Walk(1, 0.1f);
        // 0.5 after 0.1 s means 5 units a second. A further second would reach 5.5 but is expected
        // to stop at the upper bound of 1.
        Assert.Equal(0.5f, player.transform.position.x, 3);
        Play.Walk(1, 1f);
        Assert.Equal(1f, player.transform.position.x, 3);
    }
}
