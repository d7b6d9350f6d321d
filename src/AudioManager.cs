/*
 * Plays named sounds for the whole game from one persistent instance. Awake keeps the first
 * instance and destroys the GameObject of any later copy. Start gives each configured Sound its
 * own child object with an AudioSource. PlaySound and StopSound act on the first sound whose name
 * matches and do nothing if none does.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    public static AudioManager instance;

    [SerializeField]
    Sound []sounds;

    void Awake()
    {
        if (instance!=null)
        {

            if (instance!=this)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(this);

        for (int i=0;i<sounds.Length;i++)
        {
            GameObject _go = new GameObject("Sound_"+i+ "_"+ sounds[i].name);
            _go.transform.SetParent(this.transform);
            sounds[i].SetSource(_go.AddComponent<AudioSource>());
        }

    }

    public void PlaySound(string _name)
    {
        for(int i=0;i<sounds.Length;i++)
        {

            if(sounds[i].name==_name)
            {
                sounds[i].Play();
                return;
            }

        }
    }

    public void StopSound(string _name)
    {
        for (int i = 0; i < sounds.Length; i++)
        {

            if (sounds[i].name == _name)
            {
                sounds[i].Stop();
                return;
            }

        }
    }

    public void ChangeSound(float value)
    {
        AudioListener.volume = value;
        // Saved under "Volume", the key ButtonOperations reads to set its slider.
        PlayerPrefs.SetFloat("Volume", value);
    }
}
