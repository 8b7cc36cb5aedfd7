using Newtonsoft.Json;

namespace WelteVikCore.Configuration;

/// <summary>
/// Base of every config type. ConfigServer sets the instance id when it loads the instance.
/// </summary>
public abstract class Config
{
    [JsonIgnore]
    public ConfigInstanceInfo InstanceInfo { get; set; } = new(0u);

    public uint Uid()
    {
        return InstanceInfo.InstanceId;
    }
}

public record ConfigInstanceInfo(uint InstanceId);
