/*
 * Keeps the music and sound-effect volumes of an AudioMixer in step with two sliders and with the
 * music and sf fields of save.json under the persistent data path. Start loads the saved values
 * into the sliders and then hooks the sliders to the two setters. Each setter converts the slider
 * value to decibels, sets the exposed mixer parameter and writes the value back to the save file.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using System.IO;

public class AudioManager : MonoBehaviour
{
    public AudioMixer masterMixer;
    public Slider musicSlider;
    public Slider sfxSlider;

    void Start()
    {
        // 在启动时加载设置
        string savePath = Path.Combine(Application.persistentDataPath, "save.json");
        // save.json must already exist here, or the read throws before any slider is set.
        string json = File.ReadAllText(savePath);
        GameStart.GameData gameData = JsonUtility.FromJson<GameStart.GameData>(json);
        musicSlider.value = gameData.music;
        sfxSlider.value = gameData.sf;

        // 添加监听器
        musicSlider.onValueChanged.AddListener(SetMusicVolume);
        // Listeners are added only after the slider values are assigned, so loading doesn't fire
        // the setters; the two direct calls below then apply the saved levels to the mixer.
        sfxSlider.onValueChanged.AddListener(SetSFXVolume);

        // 应用保存的设置
        SetMusicVolume(gameData.music);
        SetSFXVolume(gameData.sf);
    }

    public void SetMusicVolume(float volume)
    {
        // Converts the linear slider value to decibels: 1 gives 0 dB, 0.5 gives about -6 dB and
        // 0.1 gives -20 dB; at or below 0.0001 the log would give -80 dB or less, so -80 is used.
        float db = volume > 0.0001 ? 20f * Mathf.Log10(volume) : -80f;
        masterMixer.SetFloat("MusicVolume", db);
        //保存数据
        string savePath = Path.Combine(Application.persistentDataPath, "save.json");
        // Re-reads the whole save and rewrites it with only music changed, so the other fields
        // keep their stored values.
        string json = File.ReadAllText(savePath);
        GameStart.GameData gameData = JsonUtility.FromJson<GameStart.GameData>(json);
        gameData.music = volume;
        json = JsonUtility.ToJson(gameData);
        File.WriteAllText(savePath, json);
    }

    public void SetSFXVolume(float volume)
    {
        float db = volume > 0.0001 ? 20f * Mathf.Log10(volume) : -80f;
        masterMixer.SetFloat("SFXVolume", db);
        //保存数据
        string savePath = Path.Combine(Application.persistentDataPath, "save.json");
        string json = File.ReadAllText(savePath);
        GameStart.GameData gameData = JsonUtility.FromJson<GameStart.GameData>(json);
        gameData.sf = volume;
        json = JsonUtility.ToJson(gameData);
        File.WriteAllText(savePath, json);
    }
}
