using BirdGameData.Core;
using Godot;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using Xunit;

namespace BirdGameData.Tests;

public class SoundsAndMaterialsTests
{
    private static string Sound(string name) => TestSetup.WriteUserFile("Sounds/" + name + ".wav", [1, 2, 3]);

    /// <summary>
    /// Paths("a", "b") gives { "path": "a" }, { "path": "b" }, spliced into a JSON array.
    /// </summary>
    private static string Paths(params string[] paths) => string.Join(", ", paths.Select(path => $$"""{ "path": "{{path}}" }"""));

    [Fact]
    public void FootstepsPlayEveryLoadableSoundOnceBeforeRepeating()
    {
        var walk = new[] { Sound("walk1"), Sound("walk2"), Sound("walk3") };
        var run = Sound("run1");
        TestSetup.LoadConfig($$"""
            { "FootstepSounds": {
                "3729711969": { "walk_sounds": [ {{Paths([.. walk, "user://Sounds/missing.wav"])}} ], "run_sounds": [ {{Paths(run)}} ] },
                "999927629": { "walk_sounds": [ {{Paths("user://Sounds/missing.wav")}} ] } } }
            """);
        var grass = ConfigServer.Instance.GetInstance<FootstepSounds>((uint)FootstepSoundsEnum.Grass)!;

        // Three walk draws give each written file once; the missing path is not picked in this
        // round.
        var firstRound = Enumerable.Range(0, 3).Select(_ => grass.GetSound(false).ResourcePath).ToList();
        Assert.Equal(walk.Order(), firstRound.Order());
        Assert.Equal(run, grass.GetSound(true).ResourcePath);
        // A fourth draw is again one of the written walk sounds, while running keeps giving the
        // single run sound.
        Assert.Contains(grass.GetSound(false).ResourcePath, walk);
        Assert.Equal(run, grass.GetSound(true).ResourcePath);
        Assert.Null(ConfigServer.Instance.GetInstance<FootstepSounds>((uint)FootstepSoundsEnum.Snow)!.GetSound(false));
    }

    [Fact]
    public void RandomizedSoundsArePreloadedAndPickedFromTheirSounds()
    {
        var paths = new[] { Sound("rustle1"), Sound("rustle2") };
        TestSetup.LoadConfig($$"""
            { "RandomizedSounds": { "1175349202": { "sounds": [ {{Paths(paths)}} ] }, "696702246": {} } }
            """);
        // The file is removed after the config loads and before the instance is fetched.
        File.Delete(ProjectSettings.GlobalizePath(paths[0]));

        var rustle = ConfigServer.Instance.GetInstance<RandomizedSounds>((uint)RandomizedSoundsEnum.TreeRustle)!;
        Assert.Contains(rustle.GetSound().Path, paths);
        // The deleted file still gives its sound: the preload step loaded it.
        Assert.Equal(paths, rustle.Sounds.Select(sound => sound.CachedResource.GetOrLoad().ResourcePath));
        Assert.Null(ConfigServer.Instance.GetInstance<RandomizedSounds>((uint)RandomizedSoundsEnum.WindHowl)!.GetSound());
    }

    [Fact]
    public void MaterialsCarryTheirConfiguredTextureAndGoOnSurfaceZero()
    {
        var texture = TestSetup.WriteUserPng("Textures/seeds.png", 2, 2);
        TestSetup.LoadConfig($$"""
            { "SeedType": { "1164630461": { "bag_texture": { "path": "{{texture}}" }, "particle_texture": { "path": "user://Textures/none.png" } } },
              "Biome": { "3330238353": { "totem_texture": { "path": "{{texture}}" } }, "3808529725": {} } }
            """);
        var seeds = SeedTypeEnum.SeedA.Read();

        // The bag material is a StandardMaterial3D whose albedo is the configured 2x2 texture.
        var bag = Assert.IsType<StandardMaterial3D>(seeds.BagMaterial);
        Assert.Equal((texture, 2), (bag.AlbedoTexture!.ResourcePath, bag.AlbedoTexture.GetImage()!.GetWidth()));
        var particle = Assert.IsType<StandardMaterial3D>(seeds.ParticleMaterial);
        // A texture path with no file falls back to the shared MissingTexture.
        Assert.Same(Serialization.SerializationConstants.MissingTexture, particle.AlbedoTexture);
        // Particle materials use alpha scissor at 0.5 and particle billboarding.
        Assert.Equal((0.5f, BaseMaterial3D.TransparencyEnum.AlphaScissor, BaseMaterial3D.BillboardModeEnum.Particles),
            (particle.AlphaScissorThreshold, particle.Transparency, particle.BillboardMode));
        // Reading BagMaterial again gives the same object, so the material is built once and kept.
        Assert.Same(bag, seeds.BagMaterial);

        // The first biome has a totem texture; the second has none and falls back to
        // MissingTexture.
        var biomes = ConfigServer.Instance.GetAllInstancesOfType<Biome>().ToList();
        Assert.Equal(texture, ((BaseMaterial3D)biomes[0].WarpTotemMaterial).AlbedoTexture!.ResourcePath);
        Assert.Same(biomes[0].WarpTotemMaterial, biomes[0].WarpTotemMaterial);
        Assert.Same(Serialization.SerializationConstants.MissingTexture, ((BaseMaterial3D)biomes[1].WarpTotemMaterial).AlbedoTexture);

        var emitter = new GpuParticles3D { DrawPass1 = new Mesh() };
        var mesh = new MeshInstance3D();
        // Null emitters and meshes are accepted without throwing; the material goes on surface 0
        // of the emitter's draw pass and as mesh surface override 0.
        seeds.ApplyParticleTextureToEmitter(emitter);
        seeds.ApplyBagTextureToMesh(mesh);
        seeds.ApplyParticleTextureToEmitter(null!);
        seeds.ApplyBagTextureToMesh(null!);
        Assert.Same(particle, emitter.DrawPass1.SurfaceGetMaterial(0));
        Assert.Same(bag, mesh.GetSurfaceOverrideMaterial(0));
    }
}
