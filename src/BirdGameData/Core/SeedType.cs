/*
 * Describes a seed type: its localized name and texture references for bag, decal, icon and
 * particle, read from JSON. The bag and particle materials are built lazily on first access and
 * cached per instance. When a texture can't be loaded, they fall back to a missing-texture
 * placeholder. The apply methods put these materials on surface 0 of a mesh or of an emitter's
 * first draw pass. The seed type also turns its uid into a perch descriptor and an item id.
 */
using Godot;
using Newtonsoft.Json;
using WelteVik.Generated;
using WelteVikCore.Configuration;
using WelteVikGodot.Configuration;

namespace BirdGameData.Core;

[SerializedTypeId(nameof(SeedType))]
public class SeedType : Config
{
    [JsonIgnore]
    public Material BagMaterial
    {
        get
        {
            // Created on first access and reused afterwards, so every caller shares the same
            // material object.
            if (_cachedBagMaterial == null)
            {
                _cachedBagMaterial = new StandardMaterial3D()
                {
                    AlbedoTexture = BagTexture.CachedResource.GetOrLoadOrNull() ??
                                    Serialization.SerializationConstants.MissingTexture,
                };
            }

            return _cachedBagMaterial;
        }
    }

    [JsonIgnore]
    public Material ParticleMaterial
    {
        get
        {
            if (_cachedParticleMaterial == null)
            {
                // Alpha scissor at 0.5 makes texels with alpha below half fully transparent
                // instead of blended. Particle billboarding keeps each quad facing the camera.
                _cachedParticleMaterial = new StandardMaterial3D()
                {
                    AlphaScissorThreshold = 0.5f,
                    Transparency = BaseMaterial3D.TransparencyEnum.AlphaScissor,
                    AlbedoTexture = ParticleTexture.CachedResource.GetOrLoadOrNull() ??
                                    Serialization.SerializationConstants.MissingTexture,
                    BillboardMode = BaseMaterial3D.BillboardModeEnum.Particles,
                };
            }

            return _cachedParticleMaterial;
        }
    }

    [JsonProperty("name")]
    public LocalizedStringReference SeedNameLocalized { get; set; }

    [JsonProperty("bag_texture")]
    public ResourceReference<Texture2D> BagTexture { get; init; } =
        new ResourceReference<Texture2D>();

    [JsonProperty("decal_texture")]
    public ResourceReference<Texture2D> DecalTexture { get; init; } =
        new ResourceReference<Texture2D>();

    [JsonProperty("icon_texture")]
    public ResourceReference<Texture2D> IconTexture { get; init; } =
        new ResourceReference<Texture2D>();

    [JsonProperty("particle_texture")]
    public ResourceReference<Texture2D> ParticleTexture { get; init; } =
        new ResourceReference<Texture2D>();

    private Material? _cachedBagMaterial;
    private StandardMaterial3D? _cachedParticleMaterial;

    public void ApplyParticleTextureToEmitter(GpuParticles3D particles)
    {
        // A null emitter is ignored. Otherwise the shared particle material is set on surface 0 of
        // the first draw-pass mesh.
        if (particles != null)
            particles.DrawPass1.SurfaceSetMaterial(0, ParticleMaterial);
    }

    public void ApplyBagTextureToMesh(MeshInstance3D mesh)
    {
        // A null mesh is ignored. The bag material overrides surface 0 only, leaving any other
        // surfaces unchanged.
        if (mesh != null)
            mesh.SetSurfaceOverrideMaterial(0, BagMaterial);
    }

    public PerchPointDescriptor PerchDescriptor()
    {
        return new PerchPointDescriptor(PerchPointDescriptorType.SeedTypeResource, Uid());
    }

    public BirdGameData.Serialization.ItemId GetItemId()
    {
        // The uid is cast to the shared config enum and tagged as a seed item.
        return new (ItemTypeEnum.Seeds, (AnyConfigEnum)Uid());
    }
}
