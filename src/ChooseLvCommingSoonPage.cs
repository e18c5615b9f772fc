/*
 * On Awake, switches _DifChannelBtn to display index 1 when the current channel is HaoYouKuaiBao
 * and to index 0 for any other channel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseLvCommingSoonPage : MonoBehaviour
{
    public DisplayChildSwitchTool _DifChannelBtn;
    
    public void Awake()
    {
        if (ChannelString.GetChannelID() == ChannelType.HaoYouKuaiBao)
        {
            _DifChannelBtn.Display(1);
        }
        else
        {
            _DifChannelBtn.Display(0);
        }
    }
}
