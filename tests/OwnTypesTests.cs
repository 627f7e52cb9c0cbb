/*
 * Each test builds only the objects it needs on the empty scene that GameTest leaves, instead of
 * the game's full Scene, then drives them with Engine time and checks what they report. Live gives
 * a single active component. The countdown test also repeats GameTest's reset of the engine and
 * PlayerPrefs in the middle, so one test spans two runs of the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The rules the game's own helpers hold for the jobs: events, camera region and angle, the carousel,
// the spin countdown, the interstitial callback and the preloaded rewarded video.
public class OwnTypesTests : GameTest
{
    /// <summary>
    /// Makes the component with Placeholder.Make and activates its object, so the component is live
    /// in the empty scene.
    /// </summary>
    static T Live<T>(string name) where T : Component
    {
        T c = Placeholder.Make<T>(name);
        c.gameObject.SetActive(true);
        return c;
    }

    [Fact]
    public void EventsReachEveryListenerInOrderWithPayloadUntilRemoved()
    {
        List<string> heard = new List<string>();
        // Kept in a variable so the same delegate can be removed later; the first listener cannot
        // be removed and hears every post.
        System.Action<object> second = p => heard.Add("second " + p);
        EventDispatcher.Instance.RegisterListener(EventID.OnEatCoin, p => heard.Add("first " + p));
        EventDispatcher.Instance.RegisterListener(EventID.OnEatCoin, second);

        EventDispatcher.Instance.PostEvent(EventID.OnEatCoin, 5);
        EventDispatcher.Instance.RemoveListener(EventID.OnEatCoin, second);
        // Removing a listener from an event it never joined, and posting an event that has no
        // listeners, both leave the list below unchanged.
        EventDispatcher.Instance.RemoveListener(EventID.OnReady, second);
        EventDispatcher.Instance.PostEvent(EventID.OnEatCoin, 2);
        EventDispatcher.Instance.PostEvent(EventID.OnEatDrone, null);

        Assert.Equal(new[] { "first 5", "second 5", "first 2" }, heard);
    }

    [Fact]
    public void RegionCameraAndAngleFollowTheMainCamera()
    {
        // Tagged MainCamera so the helpers find it as the main camera. The origin lies in its view
        // and y = 12 lies outside it.
        Live<Camera>("Main Camera").tag = "MainCamera";
        Transform inside = new GameObject("in").transform;
        Transform outside = new GameObject("out").transform;
        outside.position = new Vector3(0, 12, 0);

        Assert.True(GameHelper.RegionCamera(inside));
        Assert.False(GameHelper.RegionCamera(outside));
        Assert.Equal(90f, GameHelper.GetAngle(Vector3.zero, Vector3.up), 3);
        // Truncate limits the length: (3, 4) has length 5 and is cut down to 2.
        Assert.Equal(2f, GameHelper.Truncate(new Vector3(3, 4), 2f).magnitude, 3);
    }

    [Fact]
    public void CarouselWrapsRoundAndReportsWhenTheSlideEnds()
    {
        ScrollLoop loop = Live<ScrollLoop>("Ships");
        for (int i = 0; i < 3; i++)
        {
            new GameObject("S" + i).transform.SetParent(loop.transform);
        }
        int focused = -1;
        loop.OnFocusComplete += i => focused = i;
        Run(0.1f);

        loop.OnPointerDown(new PointerEventData(null) { position = new Vector2(300, 500) });
        // A 400 px drag to the right moves back from index 0 and wraps to index 2 of the three
        // children. The callback waits for the slide to end.
        loop.OnPointerUp(new PointerEventData(null) { position = new Vector2(700, 500) });
        Assert.Equal(-1, focused);
        Run(0.5f);

        Assert.Equal(2, loop.CurIndex);
        Assert.Equal(2, focused);
    }

    [Fact]
    public void CountdownCompletesAndSurvivesARestart()
    {
        LocalCountDown countDown = Live<LocalCountDown>("CountDown");
        Assert.True(countDown.Done);
        // 600 s. After 2 s about 598 s are left, which shows as 00:09:5x after the reset below,
        // because the remaining time is read back from PlayerPrefs.
        countDown.Duration = 600f;
        countDown.StartCountDown(true);
        Run(2f);
        Assert.False(countDown.Done);

        Engine.Reset();
        PlayerPrefs.Reload();
        countDown = Live<LocalCountDown>("CountDown");
        Assert.False(countDown.Done);
        Assert.StartsWith("00:09:5", countDown.GetTime());

        bool completed = false;
        countDown.OnComplete += () => completed = true;
        // Running the full 600 s finishes the countdown and calls OnComplete once.
        Run(600f);
        Assert.True(countDown.Done && completed);
    }

    [Fact]
    public void InterstitialCallbackRunsWithOrWithoutAnAd()
    {
        API api = Live<API>("API");
        int calls = 0;
        // The first call, made before any frame has run, invokes the callback at once.
        api.ShowFull(() => calls++);
        Assert.Equal(1, calls);

        Run(0.1f);
        api.ShowFull(() => calls++);
        Run(0.1f);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void RewardedVideoIsPreloadedSoTheFirstOneShownIsAdmobs()
    {
        API api = Live<API>("API");
        // One tenth of a second lets the rewarded video preload before ShowVideo is called; the
        // log then names Admob, and the reward callback runs once.
        Run(0.1f);
        int calls = 0;
        string log = Logged(() =>
        {
            api.ShowVideo(() => calls++);
            Run(0.1f);
        });

        Assert.Equal(1, calls);
        Assert.Contains("Admob: showing rewarded video", log);
    }
}
