/*
 * Reads a saved integer preference on startup and overwrites the text of eleven UI labels with a
 * fixed set of strings chosen by that value. Start calls SetLanguage once. Each numbered branch
 * assigns all eleven labels, so no label is left in a different language from the others. A value
 * with no branch leaves every label as the scene set it.
 */
using System;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Random = UnityEngine.Random;

public class MainLanguageManager : MonoBehaviour
{
 
    public Text skipTxt;
    public Text skipTxt2;
    public Text restartTxt;
    public Text graphicsTxt;
    public Text ResoulationTxt;
    public Text VolumeTxt;
    public Text FullscreenTxt;
    public Text ResumeTxt;
    public Text pauseTxt;
    public Text respawnTxt;
    public Text sensivityTxt;

    /// <summary>
    /// Copy of the stored preference, used only for the comparisons in SetLanguage.
    /// </summary>
    int languageIndex;
    
    /// <summary>
    /// Runs once when the component starts. A preference changed later shows only after this
    /// component is created again, for example when the scene is loaded anew.
    /// </summary>
    void Start()
    {
        SetLanguage();
    }

    /// <summary>
    /// Compares the index against the literal values 1 to 9 in separate if statements. At most one
    /// can match, so the order of the blocks does not matter. Every label field must be assigned in
    /// the Inspector: a null one throws on its first assignment, and the labels after it in that
    /// block keep their old text.
    /// </summary>
    void SetLanguage()
    {
        // PlayerPrefs.GetInt returns 0 when the key has never been saved. That 0, and any value
        // below 1 or above 9, matches no branch.
        languageIndex = PlayerPrefs.GetInt("language");
        
        
        if (languageIndex == 1)
        {
            respawnTxt.text = "Respawn";
            skipTxt.text = "Skip";
            skipTxt2.text = "Skip";
            restartTxt.text = "Restart";
            graphicsTxt.text = "Graphics";
            ResoulationTxt.text = "Resolution";
            VolumeTxt.text = "Volume";
            FullscreenTxt.text = "Full Screen";
            ResumeTxt.text = "Resume";
            pauseTxt.text = "Pause";
            sensivityTxt.text = "Sensivity";
        }

        if (languageIndex == 2)
        {
            skipTxt.text = "Geç";
            skipTxt2.text = "Geç";
            restartTxt.text = "Yeniden Başlat";
            respawnTxt.text = "Uykuya Dal";
            graphicsTxt.text = "Grafik";
            ResoulationTxt.text = "Çözünürlük";
            VolumeTxt.text = "Ses";
            FullscreenTxt.text = "Tam Ekran";
            ResumeTxt.text = "Devam Et";
            pauseTxt.text = "Oyun Durdu";
            sensivityTxt.text = "Hassasiyet";
        }

        if (languageIndex == 3)
        {
            // From this block on, the two skip labels are set by one chained assignment, so both
            // always get the same string.
            skipTxt.text = skipTxt2.text = "пропуск";
            restartTxt.text = "перезапуск";
            respawnTxt.text = "респаун";
            graphicsTxt.text = "графический";
            ResoulationTxt.text = "разрешающая способность";
            VolumeTxt.text = "объем";
            FullscreenTxt.text = "Полноэкранный";
            ResumeTxt.text = "Продолжить";
            pauseTxt.text = "Пауза";
            sensivityTxt.text = "чувствительность";
        }

        if (languageIndex == 4)
        {
            skipTxt.text = skipTxt2.text = "Sprung";
            restartTxt.text = "Neustart";
            respawnTxt.text = "Respawn";
            graphicsTxt.text = "Grafik";
            ResoulationTxt.text = "Auflösung";
            VolumeTxt.text = "Volumen";
            FullscreenTxt.text = "Vollbild";
            ResumeTxt.text = "Fortsetzen";
            pauseTxt.text = "Pause";
            sensivityTxt.text = "Empfindlichkeit";
        }

        if (languageIndex == 5)
        {
            skipTxt.text = skipTxt2.text = "saltare";
            restartTxt.text = "ripartire";
            respawnTxt.text = "respawn";
            graphicsTxt.text = "grafico";
            ResoulationTxt.text = "risoluzione";
            VolumeTxt.text = "Volume";
            FullscreenTxt.text = "A schermo intero";
            ResumeTxt.text = "Riprendere";
            pauseTxt.text = "Pausa";
            sensivityTxt.text = "sensibilità";
        }

        if (languageIndex == 6)
        {
            skipTxt.text = skipTxt2.text = "salto";
            restartTxt.text = "reiniciar";
            respawnTxt.text = "Reaparecer";
            graphicsTxt.text = "Gráfico";
            ResoulationTxt.text = "Resolución";
            VolumeTxt.text = "Volumen";
            FullscreenTxt.text = "Pantalla completa";
            ResumeTxt.text = "Reanudar";
            pauseTxt.text = "Pausa";
            sensivityTxt.text = "Sensibilidad";
        }

        if (languageIndex == 7)
        {
            skipTxt.text = skipTxt2.text = "跳跃";
            restartTxt.text = "重新开始";
            respawnTxt.text = "重生";
            graphicsTxt.text = "图像";
            ResoulationTxt.text = "解析度";
            VolumeTxt.text = "卷";
            FullscreenTxt.text = "全屏";
            ResumeTxt.text = "恢复";
            pauseTxt.text = "暂停";
            sensivityTxt.text = "灵敏度";
        }

        if (languageIndex == 8)
        {
            skipTxt.text = skipTxt2.text = "跳躍";
            restartTxt.text = "重新開始";
            respawnTxt.text = "重生";
            graphicsTxt.text = "图像";
            ResoulationTxt.text = "解析度";
            VolumeTxt.text = "卷";
            FullscreenTxt.text = "全屏";
            ResumeTxt.text = "恢復";
            pauseTxt.text = "暫停";
            sensivityTxt.text = "靈敏度";
        }

        if (languageIndex == 9)
        {
            skipTxt.text = skipTxt2.text = "スキップ";
            restartTxt.text = "再起動";
            respawnTxt.text = "重生";
            graphicsTxt.text = "グラフィック";
            ResoulationTxt.text = "解決";
            VolumeTxt.text = "ボリューム";
            FullscreenTxt.text = "全画面表示";
            ResumeTxt.text = "履歴書";
            pauseTxt.text = "一時停止";
            sensivityTxt.text = "センシティビティ";
        }
    }
}
