// Stand-in for the Godot engine's C# API (GodotSharp): the resources and nodes that the library
// builds or fills, holding what is set on them. Nothing is rendered or played.
namespace Godot;

public class AudioStream : Resource
{
}

public class Material : Resource
{
}

public class BaseMaterial3D : Material
{
    public enum TransparencyEnum
    {
        Disabled = 0,
        AlphaScissor = 2,
    }

    public enum BillboardModeEnum
    {
        Disabled = 0,
        Particles = 3,
    }

    public Texture2D? AlbedoTexture { get; set; }
    public float AlphaScissorThreshold { get; set; } = 0.5f;
    public TransparencyEnum Transparency { get; set; }
    public BillboardModeEnum BillboardMode { get; set; }
}

public class StandardMaterial3D : BaseMaterial3D
{
}

public class Mesh : Resource
{
    private readonly Dictionary<int, Material> _materials = new();

    /// <summary>
    /// Any index is kept here, unlike Godot, which reports an error for an index past the surface
    /// count.
    /// </summary>
    public void SurfaceSetMaterial(int surfIdx, Material material) => _materials[surfIdx] = material;

    public Material? SurfaceGetMaterial(int surfIdx) => _materials.GetValueOrDefault(surfIdx);
}

public class Node3D
{
    /// <summary>
    /// Kept apart from GlobalBasis, unlike Godot's single global transform.
    /// </summary>
    public Vector3 GlobalPosition { get; set; }
    public Basis GlobalBasis { get; set; }
}

public class Camera3D : Node3D
{
}

public class GpuParticles3D : Node3D
{
    public Mesh? DrawPass1 { get; set; }
}

public class MeshInstance3D : Node3D
{
    private readonly Dictionary<int, Material> _overrideMaterials = new();

    public void SetSurfaceOverrideMaterial(int surface, Material material) => _overrideMaterials[surface] = material;

    public Material? GetSurfaceOverrideMaterial(int surface) => _overrideMaterials.GetValueOrDefault(surface);
}
