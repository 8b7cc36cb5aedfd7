/*
 * Records how a photo was taken: the time, and the camera's position, rotation and field of view,
 * each under a snake_case JSON key.
 */
using Godot;
using Newtonsoft.Json;
using System;

namespace BirdGameData.Serialization
{
    public readonly record struct PhotoData(
        [property: JsonProperty("date_taken")] DateTime DateTaken,
        [property: JsonProperty("camera_position")] Vector3 CameraPosition,
        [property: JsonProperty("camera_rotation")] Vector3 CameraRotation,
        [property: JsonProperty("camera_fov")] float CameraFov);
}
