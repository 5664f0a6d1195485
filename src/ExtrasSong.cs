using UnityEngine;
using TimeManagerEngine;

public class ExtrasSong : MonoBehaviour
{
    public int ID;  // порядковый номер для поиска в массиве треков
    public tk2dSprite SougBtnIcon;

    private const string _playSpriteName = "play";
    private const string _pauseSpriteName = "stop";

    // функция выбора другого трека
    public void OnBtnSongClick()
    {
        MusicPanel.Instance.ChooseOtherSong(ID);
    }

    // функция смены спрайта иконки в зависимости от того, играет ли трек или нет:
    public void ChooseSprite(bool isActiveSprite)
    {
        // если true: трек играет — ищем спрайт в атласе и меняем спрайты
        if (isActiveSprite == true)
        {
            SougBtnIcon.SetSprite(_pauseSpriteName);
        }
        // если false: трек остановлен — ищем спрайт в атласе и меняем спрайты
        else
        {
            SougBtnIcon.SetSprite(_playSpriteName);
        }
    }
}
