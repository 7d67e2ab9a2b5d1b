/*
 * Checks the camera, the help panels and the ambient effects by loading a level and feeding held
 * keys, mouse positions, drags and waits to Run. It then reads transforms, components and saved
 * data. Camera and Radius are looked up on every use, so they follow the camera as it moves.
 * Several checks depend on state left by earlier steps in the same test, such as the camera mode
 * or an item placed before the light fades.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Xunit;

/// <summary>
/// Jobs 25 to 27: the camera, the help panels and the ambience.
/// </summary>
public class ViewTests : GameTest
{
    private Transform Camera => Find("MainCamera").transform;

    /// <summary>
    /// Horizontal distance from the vertical axis through the origin, ignoring height.
    /// </summary>
    private float Radius => new Vector3(Camera.position.x, 0, Camera.position.z).magnitude;

    [Fact]
    public void CasualCameraOrbitsRisesZoomsAndTiltsWithinLimitsAndFreeModeTurnsBackFirst()
    {
        PlayLevel(1);
        // Holding A orbits: the camera moves sideways but keeps a radius of 12 and a height of 8.
        Run("hold A 0.5");
        Assert.True(Mathf.Abs(Camera.position.x) > 1);
        Assert.Equal(12f, Radius, 1);
        Assert.Equal(8f, Camera.position.y, 3);

        // The mouse at the top edge raises the camera. At the bottom edge it sinks to the floor
        // limit of 3 and stays there, yet a direct raise still works from that limit.
        Run("mouse 960 1080", "wait 0.5");
        Assert.True(Camera.position.y > 8.5f);
        Run("mouse 960 0", "wait 4");
        Assert.Equal(3f, Camera.position.y, 3);
        Camera.GetComponent<Movement_Camera>().MoveCameraUpDown(true);
        Assert.True(Camera.position.y > 3f);

        // One scroll step of 0.1 draws the camera in by 0.5, and holding S pushes it out to the
        // cap of 15.
        Run("mouse 960 540", "scroll 0.1");
        Assert.Equal(11.5f, Radius, 1);
        Run("hold S 5");
        Assert.Equal(15f, Radius, 2);

        float pitch = Camera.eulerAngles.x;
        // A 100-pixel vertical drag lowers the pitch by 5 degrees.
        Run("drag 0 100");
        Assert.Equal(pitch - 5, Camera.eulerAngles.x, 1);

        // F switches to free mode, where D moves the camera sideways at constant height. Switching
        // back turns the camera within two seconds to zero pitch, facing the centre.
        Run("key F", "wait 0.1");
        Assert.NotNull(Find("FreeCameraHelp"));
        Vector3 before = Camera.position;
        Run("hold D 0.5");
        Assert.Equal(before.y, Camera.position.y, 3);
        Assert.NotEqual(before.x, Camera.position.x);
        Run("drag 100 0");
        Run("key F", "wait 2");
        Assert.NotNull(Find("CasualCameraHelp"));
        Assert.Equal(0f, Camera.eulerAngles.x, 1);
        Vector3 towardCentre = -new Vector3(Camera.position.x, 0, Camera.position.z).normalized;
        Assert.True(Vector3.Dot(Camera.forward, towardCentre) > 0.9999f);
    }

    [Fact]
    public void HelpPanelsFollowStateAndModeAndTheHelpButtonsSaveTheChoice()
    {
        // Choosing an item swaps the default help for the active-item help. Closing and then
        // reopening the help saves playerNeedHelp as false, then true.
        PlayLevel(1);
        Assert.NotNull(Find("DefaultStateHelp"));
        Assert.NotNull(Find("CasualCameraHelp"));
        Run("enter CategoryButton0", "click SubCategoryButton0", "wait 0.1");
        Assert.NotNull(Find("ActiveItemHelp"));
        Assert.Null(Find("DefaultStateHelp"));

        Run("click CloseHelpButton");
        Assert.Null(Find("HelpWindows"));
        Assert.False(PlayerData.LoadPlayerData().playerNeedHelp);
        Run("click OpenHelpButton");
        Assert.NotNull(Find("HelpWindows"));
        Assert.True(PlayerData.LoadPlayerData().playerNeedHelp);
    }

    [Fact]
    public void CloudsDriftAndWrapCandlesFlickerTheRoomDarkensIntoRainAndAPlacedItemPulses()
    {
        Run("wait 0.5");
        // Cloud3 moves +3 on X per second; after 17 more seconds it has wrapped far to the left,
        // below -600.
        Transform cloud = Find("Cloud3").transform;
        float start = cloud.position.x;
        Run("wait 1");
        Assert.Equal(start + 3, cloud.position.x, 1);
        Run("wait 17");
        Assert.True(cloud.position.x < -600);

        PlayLevel(1);
        // The flame starts at a Y scale near 0.4 and changes within 0.05 s.
        Vector3 flame = Find("Candle1").transform.localScale;
        Assert.InRange(flame.y, 0.39f, 0.41f);
        Run("wait 0.05");
        Assert.NotEqual(flame, Find("Candle1").transform.localScale);

        // Placing a table pulses it to 1.2 scale and back to 1 within a quarter second.
        Run("enter CategoryButton0", "click SubCategoryButton0", "mouse 960 540", "wait 0.1", "button 0");
        Transform table = Find("Table(Clone)").transform;
        Run("wait 0.05");
        Assert.Equal(1.2f, table.localScale.x, 3);
        Run("wait 0.2");
        Assert.Equal(1f, table.localScale.x, 3);

        // adjustments is read once and checked again later, so the effect changes the profile's
        // component in place. About 28 s in, the red filter is near 0.75 and the light near 0.6,
        // with no rain yet; 31 s later the filter is 0.5, the light is off and rain is present.
        Get<Volume>("PostProcessing").profile.TryGet(out ColorAdjustments adjustments);
        Run("wait 28");
        Assert.InRange(adjustments.colorFilter.value.r, 0.73f, 0.77f);
        Assert.InRange(Get<Light>("Light1").intensity, 0.55f, 0.65f);
        Assert.Null(Find("Rain"));
        Run("wait 31");
        Assert.Equal(0.5f, adjustments.colorFilter.value.r, 3);
        Assert.Equal(0f, Get<Light>("Light1").intensity);
        Assert.NotNull(Find("Rain"));
    }
}
