/*
 * Drives three level scenes through their scripted behaviour: the intro's timed animation sequence
 * up to loading the training level, the training view's animators, music, rocks and text panels,
 * and the two-button controls panel. The checks read animator states, enabled flags and canvas
 * alpha after Wait has run the frames for a given time.
 */
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest
{
    // The intro runs its 17 steps, switching cameras, then saves first = 2 and loads training.
    [Fact]
    public void IntroRunsItsStepsThenLoadsTraining()
    {
        Load("intro");
        Anim_Intro_Control intro = Engine.Components.OfType<Anim_Intro_Control>().Single();
        // The ambient light is captured here so a later check can show the intro has changed it.
        Color start = RenderSettings.ambientLight;
        // At 69 s the intro is on step 13: only that step's camera is on, time runs at 0.2 and the
        // lighting differs from its start value.
        Wait(69);
        Assert.Equal("13", intro.GetComponent<Animator>().state);
        Assert.True(intro.cinemachine_cam[13].enabled);
        Assert.False(intro.cinemachine_cam[12].enabled);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal("anim_bone_rock_go", intro.anim_boom.state);
        Assert.True(intro.exp1.isPlaying);
        Assert.True(intro.house_shadow.enabled);
        Assert.NotEqual(start, RenderSettings.ambientLight);

        // 17 s later the intro reaches step 17, with the first rock falling and the fog set to end
        // at 3000.
        Wait(17);
        Assert.Equal("17", intro.GetComponent<Animator>().state);
        Assert.Equal("fall", Field<Animator>(intro.rocks_fall[0], "anim").state);
        Assert.Equal(3000, RenderSettings.fogEndDistance);
        // After 7 s more the training level is active, and the save file on disk holds first set
        // to 2.
        Wait(7);
        Assert.Equal("level_00", SceneManager.GetActiveScene().name);
        Assert.Contains("first=\"2\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveData.xml")));
    }

    // The training view's animations, music, rocks and panels.
    [Fact]
    public void TrainingViewDrivesItsPanels()
    {
        Load("level_00");
        Anim_Start_Control view = Anim_Start_Control.Instance;
        view.trainingView("train2");
        Assert.Equal("train2", view.GetComponent<Animator>().state);
        view.setGameMusic();
        Assert.True(Field<AudioSource>(view, "music_game").isPlaying);
        // Game music replaces the other track rather than playing alongside it.
        Assert.False(Field<AudioSource>(view, "music").isPlaying);

        level_08_rock_fall rock = Field<level_08_rock_fall[]>(view, "rocks")[0];
        view.startRocksFall();
        Assert.Equal("fall", Field<Animator>(rock, "anim").state);
        view.stopRocks();
        // Stopping disables both the rock script and its animator.
        Assert.False(rock.enabled || Field<Animator>(rock, "anim").enabled);

        view.updateCanvText("train01");
        Assert.Equal(LocalizationSupport.GetString("train01"), Field<LangText>(view, "lang_text").GetComponent<Text>().text);
        Animator text = Field<Animator>(view, "canv_text");
        view.showCanvText();
        Assert.Equal("show", text.state);
        Wait(3.1f);
        // The shown panel's animator is disabled again within 3.1 s.
        Assert.False(text.enabled);

        view.hideCanvText();
        Wait(0.5f);
        // Showing the panel again after a hide brings it back to full opacity within 1 s.
        view.showCanvText();
        Wait(1);
        Assert.Equal(1, text.GetComponent<CanvasGroup>().alpha);
        view.hideCanvSkip();
        // Hiding the skip panel fades it to 0 and disables the first child animator listed in its
        // AnimDisable.
        Wait(1.1f);
        Animator skip = Field<Animator>(view, "canv_skip");
        Assert.Equal(0, skip.GetComponent<CanvasGroup>().alpha);
        Assert.False(skip.GetComponent<AnimDisable>().animChild[0].enabled);
    }

    // The controls panel selects one of two buttons.
    [Fact]
    public void ControlsPanelSelectsAButton()
    {
        Load("level_00");
        canv_control panel = canv_control.Instance;
        panel.showControls();
        // The selected button is the one that cannot be pressed; selecting the other swaps both
        // the animator state and which button is interactable.
        Assert.Equal("selected", panel.anim_but2.state);
        Assert.True(panel.but1.interactable && !panel.but2.interactable);
        panel.selectBut1();
        Assert.Equal("unselected", panel.anim_but2.state);
        Assert.True(!panel.but1.interactable && panel.but2.interactable);
        panel.hideControls();
        Assert.Equal("hide", panel.GetComponent<Animator>().state);
    }
}
