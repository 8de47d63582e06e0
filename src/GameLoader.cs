using UnityEngine;

/// <summary>
/// The script of the first scene and of the "Loading" scene that every screen change goes
/// through: on the first run it creates the objects every scene finds by tag ("AudioManager" and
/// "Charge"), keeps them across levels and loads the data; then it loads the level named in
/// Globe.loadName, "Menu" when none is set yet.
/// </summary>
public class GameLoader : MonoBehaviour
{
	void Start()
	{
		// The options are applied to the music manager while the data loads, so it comes first.
		if (GameObject.FindGameObjectWithTag("AudioManager") == null)
		{
			GameObject audioManager = new GameObject("AudioManager");
			audioManager.tag = "AudioManager";
			audioManager.AddComponent<LevelMusicManager>();
			DontDestroyOnLoad(audioManager);

			GameObject charge = new GameObject("Charge");
			charge.tag = "Charge";
			charge.AddComponent<ChargeController>();
			DontDestroyOnLoad(charge);
		}
		DataManager.initData();
		Application.LoadLevel(string.IsNullOrEmpty(Globe.loadName) ? "Menu" : Globe.loadName);
	}
}
