/// <summary>One row of the camera moves table.</summary>
public class CameraViewParamConfig
{
    [ColumnMapping("CameraMoveID")]
    public int CameraMoveID;
}
