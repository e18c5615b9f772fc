/// <summary>
/// 获取到的版本信息
/// </summary>
public class GetVersionInfo
{
    public bool update = false;

    /// <summary>
    /// Compared with GameManager.GetVersionCode; only a larger value shows the update popup.
    /// </summary>
    public float version = 0;

    public string title = "";

    public string content = "";

    public string url = "";
}
