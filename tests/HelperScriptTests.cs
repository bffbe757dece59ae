/*
 * Drives the sample helper components, each added to a bare GameObject, through the test engine
 * host. Taps are injected with EasyTouch.Touch, time is advanced with EngineHost.Frame, and
 * results are read back from transforms, renderer colors, pools and meshes. Small helpers build
 * components and registered cameras, capture what a single tap picks, and step frames. RunUntil
 * keeps a running frame count in m_framesRun, so a test can sample at absolute times since its
 * start. Most tests run one frame before the first input so the components have done their
 * start-up.
 */
using System;
using System.Linq;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using PathologicalGames;
using tabtoy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The touch, motion and UI helper scripts, each on an object, run frame by frame.</summary>
public class HelperScriptTests : TestHost
{
    /// <summary>
    /// Each call creates a new GameObject with the given name and returns only the component, so
    /// tests reach the object through component.gameObject.
    /// </summary>
    static T On<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>A camera registered with EasyTouch.</summary>
    static Camera Cam(string name)
    {
        // Picking in these tests goes through cameras added here; MultiCameraUI later takes cam3
        // out of this set and puts it back.
        var cam = On<Camera>(name);
        EasyTouch.AddCamera(cam);
        return cam;
    }

    /// <summary>What a tap over the object, seen by the camera, picks.</summary>
    static GameObject Picked(GameObject over, Camera cam)
    {
        GameObject picked = null;
        // picked stays null when the touch raises no tap or the tap picks nothing. The handler is
        // removed straight after the touch so later taps in the same test can't overwrite it.
        EasyTouch.SimpleTapHandler tap = g => picked = g.pickedObject;
        EasyTouch.On_SimpleTap += tap;
        EasyTouch.Touch(new Vector2(10, 10), over, cam);
        EasyTouch.On_SimpleTap -= tap;
        return picked;
    }

    /// <summary>
    /// Every step passes the same deltaTime to EngineHost.Frame; a count of 0 or less runs no frame
    /// because the loop never enters.
    /// </summary>
    static void Frames(int count, float deltaTime = 1f / 30)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame(deltaTime);
    }

    /// <summary>
    /// Frames already run by RunUntil in the current test; xUnit builds a fresh instance for every
    /// test, so it starts at 0.
    /// </summary>
    int m_framesRun;

    /// <summary>Frames of 1/30 s until that many seconds have run in this test.</summary>
    void RunUntil(float seconds)
    {
        // Converts absolute seconds to a frame index at 30 fps, e.g. 1.5 s gives 45, so after 30
        // frames only 15 more run.
        int target = (int)Math.Round(seconds * 30);
        Frames(target - m_framesRun);
        m_framesRun = target;
    }

    /// <summary>
    /// Inclusive check that actual lies within tolerance on either side of expected.
    /// </summary>
    static void Near(float expected, float actual, float tolerance = 0.01f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

    /// <summary>
    /// Alpha is not compared; only r, g and b must match, each to within 1e-4.
    /// </summary>
    static void SameColor(Color expected, Color actual)
    {
        Near(expected.r, actual.r, 1e-4f);
        Near(expected.g, actual.g, 1e-4f);
        Near(expected.b, actual.b, 1e-4f);
    }

    [Fact]
    public void CubeSelectTurnsTheTappedCubeRedAndThePreviousOneBackToBlue()
    {
        var cam = Cam("Camera");
        var select = On<CubeSelect>("Select");
        GameObject a = On<Renderer>("Cube").gameObject, b = On<Renderer>("Cube").gameObject, sphere = On<Renderer>("Sphere").gameObject;
        // Expected colors: blue for a cube that was selected and then left, white for an object
        // never selected.
        Color blue = new Color(60f / 255, 143f / 255, 201f / 255), white = Color.white;
        // One frame before the first touch so the components have run their start-up.
        EngineHost.Frame(1f / 30);

        EasyTouch.Touch(new Vector2(1, 1), a, cam);
        SameColor(Color.red, a.GetComponent<Renderer>().material.color);
        SameColor(white, b.GetComponent<Renderer>().material.color);

        EasyTouch.Touch(new Vector2(2, 2), b, cam);
        SameColor(blue, a.GetComponent<Renderer>().material.color);
        SameColor(Color.red, b.GetComponent<Renderer>().material.color);

        // A tap on the sphere and a tap over nothing, with null object and camera, both leave the
        // selection as it was: b stays red, a blue and the sphere white.
        EasyTouch.Touch(new Vector2(3, 3), sphere, cam);
        EasyTouch.Touch(new Vector2(4, 4), null, null);
        SameColor(blue, a.GetComponent<Renderer>().material.color);
        SameColor(Color.red, b.GetComponent<Renderer>().material.color);
        SameColor(white, sphere.GetComponent<Renderer>().material.color);

        // Once destroyed, the script no longer answers taps.
        UnityEngine.Object.Destroy(select.gameObject);
        // Destroy takes effect at the end of the frame, so a frame runs before the next touch.
        EngineHost.Frame(1f / 30);
        EasyTouch.Touch(new Vector2(1, 1), a, cam);
        SameColor(blue, a.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void MultiFingerTouchOverNothingSpawnsAMarkerPerFingerAtDepthFive()
    {
        var cam = Cam("Camera");
        var template = On<FingerTouch>("Marker").gameObject;
        On<MutliFingersScreenTouch>("Touches").touchGameObject = template;
        var cube = new GameObject("Cube");
        EngineHost.Frame(1f / 30);

        // The last argument is the finger index. Two touches land over nothing, one at a negative
        // x; the touch for finger 1 is over the cube with a camera, and only the two touches over
        // nothing are expected to leave markers.
        EasyTouch.Touch(new Vector2(120, 340), null, null, 0);
        EasyTouch.Touch(new Vector2(-30, 75), null, null, 2);
        EasyTouch.Touch(new Vector2(50, 50), cube, cam, 1);

        // The template carries FingerTouch too, so it is filtered out; the assertions then expect
        // finger 0 before finger 2.
        var markers = UnityEngine.Object.FindObjectsOfType<FingerTouch>().Where(f => f.gameObject != template).ToArray();
        Assert.Equal(new[] { "Finger0", "Finger2" }, markers.Select(m => m.name));
        Assert.Equal(new[] { 0, 2 }, markers.Select(m => m.fingerIndex));
        // The screen position is used as x and y unchanged, with z set to 5.
        Assert.Equal(new Vector3(120, 340, 5), markers[0].transform.position);
        Assert.Equal(new Vector3(-30, 75, 5), markers[1].transform.position);
    }

    [Fact]
    public void MultiCameraUIRemovesAndAddsBackCam3ForPicking()
    {
        var ui = On<MultiCameraUI>("UI");
        ui.cam2 = Cam("Cam2");
        ui.cam3 = Cam("Cam3");
        GameObject seenBy2 = new GameObject("A"), seenBy3 = new GameObject("B");
        EngineHost.Frame(1f / 30);

        // With cam3 removed, a tap passed with cam3 picks nothing while cam2 still picks its
        // object; AddCamera3(true) registers cam3 again.
        ui.AddCamera3(false);
        Assert.Null(Picked(seenBy3, ui.cam3));
        Assert.Same(seenBy2, Picked(seenBy2, ui.cam2));

        ui.AddCamera3(true);
        Assert.Same(seenBy3, Picked(seenBy3, ui.cam3));
    }

    [Fact]
    public void MultiLayerUITogglesOnlyItsOwnLayerAndAutoSelectOffPicksNothing()
    {
        var cam = Cam("Camera");
        var ui = On<MultiLayerUI>("UI");
        // Every layer except 11 is pickable, so the layer 11 object acts as a control that is
        // never picked.
        EasyTouch.Set3DPickableLayer(~(1 << 11));
        // One object each on layer 0, the three layers the toggles own (8, 9, 10) and the excluded
        // layer 11.
        var objects = new[] { 0, 8, 9, 10, 11 }.ToDictionary(l => l, l => new GameObject("L" + l) { layer = l });
        EngineHost.Frame(1f / 30);

        // Each toggle method is paired with the layer it is expected to switch.
        foreach (var (toggle, layer) in new (Action<bool>, int)[] { (ui.Layer1, 8), (ui.Layer2, 9), (ui.Layer3, 10) })
        {
            toggle(false);
            foreach (var (l, go) in objects)
                Assert.True((Picked(go, cam) == go) == (l != layer && l != 11), $"layer {l} after turning off {layer}");
            toggle(true);
            foreach (var (l, go) in objects)
                Assert.True((Picked(go, cam) == go) == (l != 11), $"layer {l} after turning {layer} back on");
        }

        // With auto-select off no tap picks, even on layer 0.
        ui.SetAutoSelect(false);
        Assert.Null(Picked(objects[0], cam));
        Assert.Null(Picked(objects[8], cam));
    }

    [Fact]
    public void LoadExamplesLoadsARegisteredSceneKeepingDontDestoryObjects()
    {
        GameObject built = null;
        // The callback runs only when Level2 loads and records the root it builds, so built stays
        // null until then.
        EngineHost.RegisterScene("Level2", () => built = new GameObject("Level2Root"));
        var loader = On<LoadExamples>("Loader");
        var old = new GameObject("OldRoot");
        var kept = On<DontDestory>("Keeper").gameObject;
        EngineHost.Frame(1f / 30);

        // An unregistered name only logs the engine's load error; the old root and the loader
        // survive and nothing is built.
        loader.LoadExample("Nowhere");
        Assert.Contains("Scene 'Nowhere' couldn't be loaded because it has not been added to the build settings", Log);
        Assert.True(old && loader && built == null);

        loader.LoadExample("Level2");
        // The scene swap completes over one frame, after which the old root and the loader are
        // gone and the DontDestory object is still active.
        EngineHost.Frame(1f / 30);
        Assert.False(old);
        Assert.False(loader);
        Assert.True(kept && kept.activeInHierarchy);
        Assert.True(built && built.activeInHierarchy);
    }

    [Fact]
    public void MoveCtrlMovesByValueAndBackEveryCycle()
    {
        var ctrl = On<MoveCtrl>("Mover");
        // Time is the seconds for one leg: from (1, 1, 1) to start plus Value, (3, 1, 0), in 1 s
        // and back in another 1 s, so each cycle lasts 2 s.
        ctrl.moveType = MoveType.Move;
        ctrl.Time = 1;
        ctrl.Value = new Vector3(2, 0, -1);
        ctrl.transform.position = new Vector3(1, 1, 1);

        // (seconds since start, share of Value travelled): two cycles of 2 s; a WaitForSeconds may resume a frame late.
        foreach (var (t, share) in new[] { (0.5f, 0.5f), (1f, 1f), (1.5f, 0.5f), (2f, 0f), (2.5f, 0.5f), (3f, 1f), (3.5f, 0.5f), (4f, 0f) })
        {
            RunUntil(t);
            Vector3 p = ctrl.transform.position;
            // x moves at 2 units/s and z at 1, so x gets twice z's tolerance to absorb the same
            // lateness in time; y never changes.
            Near(1 + 2 * share, p.x, 0.15f);
            Near(1, p.y);
            Near(1 - share, p.z, 0.075f);
        }
    }

    [Fact]
    public void MoveCtrlRotateZTurnsToValueThenSwingsBetweenMinusValueAndValue()
    {
        var ctrl = On<MoveCtrl>("Spinner");
        // Time 2 is a full swing from -40 to 40; the first turn from 0 to 40 takes half of it, as
        // the table below expects.
        ctrl.moveType = MoveType.RotateZ;
        ctrl.Time = 2;
        ctrl.Value = new Vector3(0, 0, 40);

        // (seconds since start, z angle): to 40 in 1 s, to -40 by 3 s, back to 40 by 5 s.
        foreach (var (t, z) in new[] { (0.5f, 20f), (1f, 40f), (2f, 0f), (3f, -40f), (4f, 0f), (5f, 40f) })
        {
            RunUntil(t);
            Vector3 e = ctrl.transform.eulerAngles;
            // eulerAngles reports z in the range 0 to 360, so -40 is expected to read as 320.
            Assert.InRange(e.z, 0, 360);
            NearAngle(z, e.z, 3);
            Near(0, e.x);
            Near(0, e.y);
        }
    }

    [Fact]
    public void MoveShiftsTheTargetBySpacingOnAOrDAndGlidesThereAtSpeed()
    {
        var move = On<Move>("Player");
        move.transform.position = new Vector3(0, 2, 0);
        EngineHost.Frame(1f / 30);

        // One press of A moves the target from x 0 to 1. At 1.5 units/s, 10 frames of 1/30 s cover
        // 0.5, and after another second the object sits exactly on the target.
        EngineHost.PressKey(KeyCode.A);
        Frames(10);
        Near(0.5f, move.transform.position.x, 1e-3f);   // 1.5 units/s for 1/3 s
        Wait(1);
        Assert.Equal(new Vector3(1, 2, 0), move.transform.position);

        // Two D presses one frame apart stack, taking the target from x 1 to -1. Over those 15
        // frames (0.5 s) at 1.5 units/s the object travels 0.75, from 1 to 0.25.
        EngineHost.PressKey(KeyCode.D);
        EngineHost.Frame(1f / 30);
        EngineHost.PressKey(KeyCode.D);
        Frames(14);
        Near(0.25f, move.transform.position.x, 1e-3f);
        Wait(1);
        Assert.Equal(new Vector3(-1, 2, 0), move.transform.position);
    }

    [Fact]
    public void RotateBySelfTurnsPerFrameAndRotateColPerSecond()
    {
        var self = On<RotateBySelf>("Self");
        var col = On<RotateCol>("Col");
        col.zhou = Zhou.y;
        col.rotateSpeed = 90;

        // RotateBySelf turns a fixed step per frame: 30 frames give -15°, i.e. -0.5° each, and 10
        // more give -20° whatever the delta time. RotateCol scales by time at 90°/s, so each
        // second adds 90° at either frame rate.
        Frames(30);   // 1 s at 30 fps
        NearAngle(-15, self.transform.eulerAngles.z);
        NearAngle(90, col.transform.eulerAngles.y, 0.05f);
        Frames(10, 0.1f);   // 1 s at 10 fps
        NearAngle(-20, self.transform.eulerAngles.z);
        NearAngle(180, col.transform.eulerAngles.y, 0.05f);
        Near(0, col.transform.eulerAngles.x);
        Near(0, col.transform.eulerAngles.z);
    }

    [Fact]
    public void RecycleTXDespawnsItselfAfterDelayAndIsReused()
    {
        var template = new GameObject("Spark");
        template.SetActive(false);
        // Inactive GameObjects don't update, so the template's own RecycleTX doesn't count down;
        // only spawned instances do.
        template.AddComponent<RecycleTX>().delay = 0.5f;
        // Created under the name ObjPool, the pool this test expects RecycleTX to despawn into.
        SpawnPool pool = PoolManager.Pools.Create("ObjPool");
        pool.AddPrefab(template);

        Transform first = pool.Spawn("Spark");
        // At 0.4 s the spark is still active and by 0.6 s it is despawned, bracketing the 0.5 s
        // delay.
        Wait(0.4f);
        Assert.True(first.gameObject.activeSelf);
        Wait(0.2f);
        Assert.False(first.gameObject.activeSelf);

        Transform again = pool.Spawn("Spark");
        // The pool hands back the same instance, and its countdown starts again from zero on the
        // new spawn.
        Assert.Same(first, again);
        Assert.True(again.gameObject.activeSelf);
        Wait(0.4f);
        Assert.True(again.gameObject.activeSelf);
        Wait(0.2f);
        Assert.False(again.gameObject.activeSelf);
    }

    [Fact]
    public void FitSafeAreaPullsEachEdgeInByItsInsetOnce()
    {
        // A static read by FitSafeArea; it is reset in finally so it can't leak into other tests.
        welvabex.LyGames.safeInsets = new welvabex.Rect { left = 10, top = 40, right = 12, bottom = 20 };
        try
        {
            var go = new GameObject("SafeArea");
            var rect = go.AddComponent<RectTransform>();
            rect.offsetMin = new Vector2(1, 2);
            rect.offsetMax = new Vector2(-3, -4);
            go.AddComponent<FitSafeArea>();
            EngineHost.Frame(1f / 30);

            // offsetMin is the lower-left corner, offsetMax the upper-right one.
            Assert.Equal(new Vector2(1 + 10, 2 + 20).ToString(), rect.offsetMin.ToString());
            // left and bottom push offsetMin inward, right and top pull offsetMax inward: (1, 2)
            // becomes (11, 22) and (-3, -4) becomes (-15, -44).
            Assert.Equal(new Vector2(-3 - 12, -4 - 40).ToString(), rect.offsetMax.ToString());

            // Insets changed later have no effect: the offsets keep the values applied on the
            // first frame.
            welvabex.LyGames.safeInsets = new welvabex.Rect { top = 100 };
            Frames(3);
            Assert.Equal(new Vector2(11, 22).ToString(), rect.offsetMin.ToString());
            Assert.Equal(new Vector2(-15, -44).ToString(), rect.offsetMax.ToString());
        }
        finally { welvabex.LyGames.safeInsets = default; }
    }

    [Fact]
    public void TextSpacingMovesTheNthCharacterByNTimesSpacingOnlyWhileActive()
    {
        var spacing = On<TextSpacing>("Text");
        // Character n of the line is expected to shift right by n times 2.5.
        spacing._textSpacing = 2.5f;
        // Three quads 8 wide and 10 high placed 10 apart, each with its vertices in the order
        // bottom-left, top-left, top-right, bottom-right.
        VertexHelper Mesh()
        {
            var vh = new VertexHelper();
            for (int c = 0; c < 3; c++)
                vh.AddUIVertexQuad(new[] { (0, 0), (0, 10), (8, 10), (8, 0) }
                    .Select(p => new UIVertex { position = new Vector3(10 * c + p.Item1, p.Item2, 0) }).ToArray());
            return vh;
        }
        void Check(VertexHelper vh, float shift)
        {
            for (int i = 0; i < 12; i++)
            {
                var v = new UIVertex();
                vh.PopulateUIVertex(ref v, i);
                // i / 4 is the character and i % 4 the corner; e.g. i = 10 is character 2,
                // top-right, expected at x 20 + 8 + 2 × 2.5 = 33, y 10.
                Assert.Equal(new Vector3(10 * (i / 4) + (i % 4 < 2 ? 0 : 8) + shift * (i / 4), i % 4 is 1 or 2 ? 10 : 0, 0), v.position);
            }
        }

        var mesh = Mesh();
        spacing.ModifyMesh(mesh);
        Check(mesh, 2.5f);

        // While disabled, ModifyMesh leaves the vertices where they were built.
        spacing.enabled = false;
        mesh = Mesh();
        spacing.ModifyMesh(mesh);
        Check(mesh, 0);
    }

    [Fact]
    public void TweenExtensionAndTabtoyLogTargetHelpers()
    {
        var button = On<Button>("Button");
        Assert.True(button.IsSameOrSubclassOf<Button>());
        Assert.True(button.IsSameOrSubclassOf<Selectable>());
        Assert.False(button.IsSameOrSubclassOf<Text>());

        Assert.Equal("tabtoy [Debug] ", LogTarget.LevelToString(LogLevel.Debug));
        Assert.Equal("tabtoy [Info] ", LogTarget.LevelToString(LogLevel.Info));
        Assert.Equal("tabtoy [Warn] ", LogTarget.LevelToString(LogLevel.Warnning));
        Assert.Equal("tabtoy [Error] ", LogTarget.LevelToString(LogLevel.Error));
        // A value outside the enum gets the Unknown label.
        Assert.Equal("tabtoy [Unknown] ", LogTarget.LevelToString((LogLevel)42));

        // DebuggerTarget writes nothing to the captured log, even for an error.
        new DebuggerTarget().WriteLog(LogLevel.Error, "lost");
        Assert.Equal("", Log);
    }
}
