/*
 * Drives single components frame by frame through the test Engine and checks what they show. Tests
 * build a bare GameObject, set public fields, run frames, then read sprites, positions, scales or
 * drawn GUI labels. Frames builds a four-sprite animation, and Shown records its sprite changes so
 * whole sequences can be compared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace ShopOL.Tests
{
    public class ComponentTests : GameTest
    {
        private static Sprite Art(string name)
        {
            return AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.shoponlinetextures, name);
        }

        /// <summary>
        /// Builds an animated Image whose starting sprite is the one Stop and SetStand return to;
        /// four sprites at 0.1 s each make one pass last 0.4 s, after any delay.
        /// </summary>
        private static PlayFrameBySprites Frames(PlayFrameType type, int repeat, PlayFrameEndType end, float delay = 0, bool playOnEnable = true)
        {
            GameObject go = new GameObject("Frames");
            go.SetActive(false);
            go.AddComponent<Image>().sprite = Art("CatM2_01_0023_猫");
            PlayFrameBySprites frames = go.AddComponent<PlayFrameBySprites>();
            frames.m_SpriteList = new[] { Art("收集_1"), Art("收集_2"), Art("收集_3"), Art("收集_4") };
            frames.m_PlayType = type;
            frames.m_RepeatTime = repeat;
            frames.m_EndType = end;
            frames.m_PlaySpd = 0.1f;
            frames.m_Delay = delay;
            frames.m_PlayOnEnable = playOnEnable;
            go.SetActive(true);
            return frames;
        }

        // The sprites shown, each change once, while frames run for that time.
        private static List<string> Shown(Image image, float seconds)
        {
            // The list starts with the sprite before any frame and adds only changes, so a held
            // sprite appears once; the null check stops reading once the object is destroyed.
            List<string> shown = new List<string> { image.sprite.name };
            for (float t = 0; t < seconds; t += Engine.FrameTime)
            {
                Engine.RunFrame();
                if (image != null && image.sprite.name != shown[shown.Count - 1]) shown.Add(image.sprite.name);
            }
            return shown;
        }

        [Fact]
        public void LogToScreenListsLogsAndReopensOnlyOnErrors()
        {
            // LogToScreen is expected to capture Debug messages and draw them through GUILayout,
            // whose Drawn list holds the labels drawn by the last frame.
            LogToScreen console = new GameObject("Console").AddComponent<LogToScreen>();
            Debug.Log("first");
            Debug.LogError("broken");
            Engine.RunFrame();
            Assert.Contains("Label: first", GUILayout.Drawn);
            // An error's label carries its stack after a newline, and that stack names this test
            // class.
            Assert.Contains(GUILayout.Drawn, c => c.StartsWith("Label: broken\n") && c.Contains("ComponentTests"));

            GUILayout.Click("Close");
            Engine.RunFrame();
            Debug.LogWarning("quiet");
            Engine.RunFrame();
            // After Close, a warning neither reopens the window nor draws anything, while an error
            // reopens it at once, before any frame runs.
            Assert.False(console.m_DrawWindow);
            Assert.Empty(GUILayout.Drawn);
            Debug.LogError("again");
            Assert.True(console.m_DrawWindow);

            GUILayout.Click("Clear");
            Engine.RunFrame();
            Debug.Log("same");
            Debug.Log("same");
            Debug.Log("other");
            // With Collapse on, the two identical logs draw as one label, so only two labels
            // remain.
            GUILayout.Click("Collapse");
            Engine.RunFrame();
            Engine.RunFrame();
            Assert.Equal(new[] { "Label: same", "Label: other" }, ((List<string>)GUILayout.Drawn).FindAll(c => c.StartsWith("Label")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MoveBGLoopsTheTwoPanelsWithoutAGap(bool left)
        {
            MoveBG moveBG = new GameObject("BG").AddComponent<MoveBG>();
            moveBG.LeftOrRight = left;
            moveBG.backGroundCanvasA = (RectTransform)new GameObject("A").transform;
            moveBG.backGroundCanvasB = (RectTransform)new GameObject("B").transform;
            moveBG.backGroundCanvasA.sizeDelta = new Vector2(99, 50);

            // At 3 px a frame the panels cover A's width of 99 in 33 frames and wrap, so after 40
            // frames they are 7 steps past the wrap: moving left B is at -21 and A at 78, moving
            // right B is at 21 and A at -78, always 99 apart.
            for (int i = 0; i < 40; i++) Engine.RunFrame();

            float step = left ? -3 : 3;
            Assert.Equal((left ? 99 : -99) + 7 * step, moveBG.backGroundCanvasA.anchoredPosition.x, 3);
            Assert.Equal(7 * step, moveBG.backGroundCanvasB.anchoredPosition.x, 3);
        }

        [Fact]
        public void MulitCompleteActsAfterTheNeededCalls()
        {
            // needNumber counts complete calls: the first of two changes nothing, the second
            // closes closeObjects, opens openObjects and invokes each useRsult event once.
            MulitComplete multi = new GameObject("Multi").AddComponent<MulitComplete>();
            GameObject close = new GameObject("Close");
            GameObject open = new GameObject("Open");
            open.SetActive(false);
            int calls = 0;
            UnityEvent done = new UnityEvent();
            done.AddListener(() => calls++);
            multi.needNumber = 2;
            multi.closeObjects = new[] { close };
            multi.openObjects = new[] { open };
            multi.useRsult = new[] { done };

            multi.complete();
            Assert.True(close.activeSelf && !open.activeSelf && calls == 0);
            multi.complete();
            Assert.True(!close.activeSelf && open.activeSelf && calls == 1);
        }

        [Fact]
        public void PersonRunsMarksTimeStopsAndChangesSprite()
        {
            PlayFrameBySprites frames = Frames(PlayFrameType.Forward, -1, PlayFrameEndType.Disable, 0, false);
            Person person = frames.gameObject.AddComponent<Person>();
            person.m_PlayFrame = frames;
            person.m_Image = frames.GetComponent<Image>();
            person.m_RectTransform = (RectTransform)frames.transform;
            int ends = 0;

            // MarkTime plays the frames for 0.5 s: by 0.3 s the third sprite has shown, and by 0.6
            // s the callback has run once and the starting sprite is back.
            person.MarkTime(0.5f, () => ends++);
            Assert.Contains("收集_3", Shown(person.m_Image, 0.3f));
            Engine.RunFor(0.3f);
            Assert.Equal(1, ends);
            Assert.Equal("CatM2_01_0023_猫", person.m_Image.sprite.name);

            person.SetPos(new Vector2(10, 0));
            // DoRun goes from x 10 to 100 in 1 s: at 0.5 s a straight path gives 55, inside the 50
            // to 60 range; by 1.1 s it rests on 100 and the callback has run.
            person.DoRun(new Vector2(100, 0), 1, () => ends++);
            Engine.RunFor(0.5f);
            Assert.InRange(person.m_RectTransform.anchoredPosition.x, 50, 60);
            Engine.RunFor(0.6f);
            Assert.Equal(100, person.m_RectTransform.anchoredPosition.x);
            Assert.Equal(2, ends);
            Assert.Equal("CatM2_01_0023_猫", person.m_Image.sprite.name);

            person.DoRun(new Vector2(0, 0), 1, () => ends++);
            Engine.RunFor(0.5f);
            // RunStop freezes the position where it is and drops the pending callback, so ends
            // stays at 2 after a further second.
            person.RunStop();
            Vector2 held = person.m_RectTransform.anchoredPosition;
            Engine.RunFor(1);
            Assert.Equal(held, person.m_RectTransform.anchoredPosition);
            Assert.Equal(2, ends);

            person.ChangeSprite("收集_2");
            Assert.Equal("收集_2", person.m_Image.sprite.name);
            person.SetStand();
            Assert.Equal("CatM2_01_0023_猫", person.m_Image.sprite.name);
        }

        [Fact]
        public void PlayFrameForwardRepeatsThenEnds()
        {
            // The 0.2 s delay hides the Image; two passes of four sprites then take 0.8 s, so the
            // run fits in 1.2 s and the InVisable end hides it again.
            PlayFrameBySprites frames = Frames(PlayFrameType.Forward, 2, PlayFrameEndType.InVisable, 0.2f);
            Image image = frames.GetComponent<Image>();
            Assert.False(image.enabled);
            Assert.Equal(new[] { "CatM2_01_0023_猫", "收集_1", "收集_2", "收集_3", "收集_4", "收集_1", "收集_2", "收集_3", "收集_4" }, Shown(image, 1.2f));
            Assert.False(image.enabled);

            frames.Stop();
            Assert.Equal("CatM2_01_0023_猫", image.sprite.name);
            PlayFrameBySprites destroyed = Frames(PlayFrameType.Forward, 1, PlayFrameEndType.Destroy);
            PlayFrameBySprites disabled = Frames(PlayFrameType.Forward, 1, PlayFrameEndType.Disable);
            // One pass takes 0.4 s, so both have ended by 0.5 s; == is used because a destroyed
            // object equals null only through UnityEngine.Object's operator.
            Engine.RunFor(0.5f);
            Assert.True(destroyed == null);
            Assert.False(disabled.gameObject.activeSelf);
        }

        [Fact]
        public void PlayFramePingPongBouncesWithoutRepeatingTheEnds()
        {
            PlayFrameBySprites frames = Frames(PlayFrameType.PingPong, 2, PlayFrameEndType.Disable);

            // The second pass runs back from sprite 3 to sprite 1, so neither end sprite shows
            // twice in a row: seven sprites in 0.7 s.
            Assert.Equal(new[] { "收集_1", "收集_2", "收集_3", "收集_4", "收集_3", "收集_2", "收集_1" }, Shown(frames.GetComponent<Image>(), 0.7f));
            Engine.RunFor(0.2f);
            Assert.False(frames.gameObject.activeSelf);
        }

        [Fact]
        public void RideoShakePulsesEveryFiveSecondsWithoutDrift()
        {
            Transform rideo = new GameObject("Rideo").AddComponent<RideoShake>().transform;
            float largest = 1;
            for (float t = 0; t < 10.6f; t += Engine.FrameTime)
            {
                Engine.RunFrame();
                // No pulse before 4.9 s; over 10.6 s the scale peaks at 1.03 and settles back to 1
                // on x, with z left at 1.
                if (t < 4.9f) Assert.Equal(1, rideo.localScale.x);
                largest = System.Math.Max(largest, rideo.localScale.x);
            }
            Assert.Equal(1.03f, largest, 3);
            Assert.Equal(1, rideo.localScale.x, 4);
            Assert.Equal(1, rideo.localScale.z);
        }

        [Fact]
        public void ShowTopShowsItsTextAtTheTopOnClick()
        {
            ShowTop showTop = new GameObject("Tip").AddComponent<ShowTop>();
            // Text id 141 reads Paused under the English system language set in GameTest; the top
            // text hides again within about 2 s.
            showTop.m_TextID = "141";
            showTop.OnPointerClick(new PointerEventData());

            Assert.Equal("Paused", UIRoot.Instance.m_TopText.text);
            Assert.True(UIRoot.Instance.m_TopText.gameObject.activeInHierarchy);
            Engine.RunFor(2.1f);
            Assert.False(UIRoot.Instance.m_TopText.gameObject.activeInHierarchy);
        }
    }
}
