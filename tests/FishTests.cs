/*
 * Spawns fish from shared settings with a fixed random seed, runs simulated frames and checks each
 * stage of the fish's life: growing, an optional jump with its collider and effects, shrinking and
 * removal. Live turns the collider switches and the effects made and destroyed into text events,
 * and keeps the per-frame scale as numbers for the asserts. Other tests check weight against size
 * and what catching a good or bad fish logs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FishTests : SceneTest
{
    private readonly FishSettings _settings;
    private readonly List<string> _events = new List<string>();
    private readonly List<float> _scales = new List<float>();

    public FishTests()
    {
        _settings = Program.MakeFishSettings();
    }

    /// <summary>
    /// Runs the fish's life to its end, noting each change of its collider, each FX made or
    /// destroyed, and its scale each frame.
    /// </summary>
    private void Live(Fish fish)
    {
        Collider collider = fish.GetComponent<Collider>();
        List<GameObject> fxs = new List<GameObject>();
        bool colliderOn = false;
        // A destroyed object compares equal to null, which this condition and the final assert
        // rely on; 2000 frames caps a fish that never goes.
        for (int frame = 0; frame < 2000 && (fish != null || fxs.Count > 0); frame++)
        {
            Host.Step(Program.Step);
            if (fish != null)
            {
                _scales.Add(fish.transform.localScale.x);
                if (collider.enabled != colliderOn)
                    _events.Add((colliderOn = collider.enabled) ? "on" : "off");
            }
            // Instantiated copies carry the "(Clone)" suffix; each new one is recorded once, with
            // the time it appeared to one decimal.
            foreach (GameObject fx in Host.Objects.Where(o => o.name.EndsWith("(Clone)") && !fxs.Contains(o)).ToList())
            {
                fxs.Add(fx);
                _events.Add(fx.name + " at " + Time.time.ToString("F1"));
            }
            // ToList takes the destroyed FX first, so fxs is not changed while Where still reads
            // it.
            foreach (GameObject fx in fxs.Where(o => o == null).ToList())
            {
                fxs.Remove(fx);
                _events.Add("destroyed at " + Time.time.ToString("F1"));
            }
        }
        Assert.True(fish == null);
    }

    [Fact]
    public void FishGrowsJumpsOnceShrinksAndGoes()
    {
        // A proximity of 10 lets this fish jump; the next test sets 0 and no jump happens.
        _settings.jumpProximity = 10;
        Random.InitState(1);
        Live(Program.SpawnFish(_settings, true, 2));

        // Cooldown 3 s, then a jump of 0.5 s; each FX goes after its duration and lifetime.
        Assert.Equal(new[] { "on", "JumpFX(Clone) at 3.0", "off", "LandFX(Clone) at 3.5", "destroyed at 4.5", "destroyed at 4.5" }, _events);
        // Grown to its size by 1 s, it keeps it until it lands, then shrinks from it over 1 s.
        float grown = _scales[24] * 2;
        // Twice frame 24's scale must equal frame 60's, the full size then held until landing.
        Assert.Equal(grown, _scales[60], 0.02f);
        int shrinkStart = _scales.FindIndex(60, scale => scale != _scales[60]);
        // Shrinking starts on the landing frame, 3.5 s divided by the step, within one frame.
        Assert.Equal(3.5f / Program.Step, shrinkStart, 1f);
        // Shrinking over 1 s, the first shrink frame loses one step's share: grown × (1 − Step).
        Assert.Equal(grown * (1 - Program.Step), _scales[shrinkStart], 0.02f);
        // Zip pairs each scale with the next; each must be strictly smaller until the fish is
        // gone.
        Assert.True(_scales.Skip(shrinkStart).Zip(_scales.Skip(shrinkStart + 1)).All(pair => pair.Second < pair.First));
    }

    [Fact]
    public void FishJumpsOnlyNearTheCentre()
    {
        _settings.jumpProximity = 0;
        Random.InitState(1);
        Live(Program.SpawnFish(_settings, true, 1));

        // With proximity 0 the collider is never switched on and no FX appears.
        Assert.Empty(_events);
    }

    [Fact]
    public void JumpStartedAsSwimTimeRunsOutIsFinished()
    {
        _settings.jumpProximity = 10;
        _settings.jumpCooldown = 0;
        // With no cooldown and no swim time the jump begins just as swimming ends, yet it must
        // still finish.
        _settings.minSwimTime = _settings.maxSwimTime = 0;
        Random.InitState(1);
        Live(Program.SpawnFish(_settings, true, 1));

        // Exactly one on and one off, in that order, followed by a landing FX.
        Assert.Equal(new[] { "on", "off" }, _events.Where(e => e == "on" || e == "off"));
        Assert.Contains(_events, e => e.StartsWith("LandFX"));
    }

    [Fact]
    public void WeightFollowsSize()
    {
        for (int seed = 1; seed <= 5; seed++)
        {
            // Each seed starts on a cleared scene, giving a fresh random size.
            Host.Clear();
            Random.InitState(seed);
            Fish fish = Program.SpawnFish(_settings, true, 1);
            Program.Frames(0.5f);
            // Half grown at 0.5 s, so twice the scale is the full size.
            float scale = fish.transform.localScale.x * 2;

            // Size 0.5 weighs 100 g and size 1.5 weighs 100 + 900 × (1.5 − 0.5) = 1000 g.
            Assert.Equal(100 + 900 * (scale - 0.5f), fish.Weight, 0.6f);
        }
    }

    [Theory]
    [InlineData(true, "caught!")]
    [InlineData(false, "Wrong fish caught, you lost a life!")]
    public void CatchLogsAndRemovesTheFish(bool good, string message)
    {
        _settings.jumpProximity = 10;
        Random.InitState(1);
        Fish fish = Program.SpawnFish(_settings, good, 1);
        // At 3.2 s, past the 3 s cooldown and inside the 0.5 s jump, the collider is on.
        Program.Frames(3.2f);
        Assert.True(fish.GetComponent<Collider>().enabled);

        fish.Catch();
        // One frame lets the catch remove the fish before the asserts.
        Host.Step(Program.Step);

        // A good fish logs its weight ahead of the message; a wrong one logs the message alone.
        Assert.Contains(good ? $"Fish of weight {fish.Weight}g {message}" : message, Log);
        Assert.True(fish == null);
    }
}
