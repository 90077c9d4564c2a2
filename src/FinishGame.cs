/*
 * Ends the session once. Each frame until the game is over, it asks Player whether the win
 * condition or death has occurred. The first positive check increments the win or loss count,
 * saves both counts under WinCount and LossCount in PlayerPrefs, refreshes the text, and swaps the
 * camera's audio for the matching clip. Counts are loaded in Awake, defaulting to 0 on a first
 * run, so they accumulate across sessions.
 */
using TMPro;
using UnityEngine;

public class FinishGame : MonoBehaviour
{
    private int _win;
    private int _loss;

    [SerializeField]
    private Player _player;
    [SerializeField]
    private TMP_Text _winText;
    [SerializeField]
    private TMP_Text _lossText;
    private bool _isGameOver;
    private AudioSource _cameraAudioSource;

    [SerializeField]
    private AudioClip _winSound;
    [SerializeField]
    private AudioClip _lossSound;

    private bool _isPlayingWinSound;
    private bool _isPlayingLossSound;

    private void Awake()
    {
        _player = FindObjectOfType<Player>();
        _cameraAudioSource = Camera.main.GetComponent<AudioSource>();

        _win = PlayerPrefs.GetInt("WinCount", 0);
        _loss = PlayerPrefs.GetInt("LossCount", 0);
    }

    private void Start()
    {
        UpdateUI();
    }
    private void Update()
    {
        // Stops the per-frame checks so the count isn't incremented again on every following
        // frame.
        if (_isGameOver) 
        {
            return; 
        }

        Winning();
        Losing();
    }

    private void Winning()
    {
        if (_player.WinGameUI())
        {
            _win++;
            SaveData();
            UpdateUI();
            _isGameOver = true;

            if (!_isPlayingWinSound)
            {
                // Play win sound.
                _cameraAudioSource.Stop();
                // Stop halts the camera source's current playback, and the volume set here also
                // scales the one-shot clip.
                _cameraAudioSource.volume = 0.5f;
                _cameraAudioSource.PlayOneShot(_winSound);
                _isPlayingWinSound = true;
            }

        }
    }

    private void Losing()
    {
        if (_player.PlayerIsDead())
        {
            _loss++;
            SaveData();
            UpdateUI();
            _isGameOver = true;

            if (!_isPlayingLossSound)
            {
                // Play loss sound.
                _cameraAudioSource.Stop();
                _cameraAudioSource.volume = 0.5f;
                _cameraAudioSource.PlayOneShot(_lossSound);
                _isPlayingLossSound = true;
            }
        }
    }

    private void SaveData()
    {
        PlayerPrefs.SetInt("WinCount", _win);
        PlayerPrefs.SetInt("LossCount", _loss);
        // Writes the prefs to disk now rather than waiting for a normal quit.
        PlayerPrefs.Save();
    }

    private void UpdateUI()
    {
        _winText.text = $"Wins: {_win}";
        _lossText.text = $"Losses: {_loss}";
    }
}
