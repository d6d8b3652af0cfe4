using UnityEngine;

// Resources.Load が読む資産: 絵や音は空の代用品
public static class Assets
{
	// BGM 用オブジェクトのプレハブ (SoundController が最初の一つを生成する)
	public static GameObject Music;

	/// <summary>
	/// Material parts with five variants each, ids 0 to 4; Avatar builds five Face and five Hair
	/// children to match.
	/// </summary>
	static readonly string[] FaceHair = { "Face", "Hair" };
	static readonly string[] Armour = { "Body", "Gloves", "Trousers", "Boots" };

	public static void Register()
	{
		// アバター (男・女)
		Resources.Register("Avater/Base/Player_men", Avatar("Player_men"));
		Resources.Register("Avater/Base/Player_Garl", Avatar("Player_Garl"));

		// アバターのマテリアル
		foreach (string folder in new[] { "Avater/Material/00/Blade_warrior_", "Avater/Material/01/Blade_girl_" })
		{
			// Each folder gives 2 × 5 + 4 × 8 = 42 materials, so 84 for both folders, plus 11
			// weapon materials makes 95. For example, folder 00 with Face and id 3 gives
			// Avater/Material/00/Blade_warrior_Face_T03.
			foreach (string part in FaceHair)
				for (int id = 0; id < 5; id++) RegisterMaterial(folder + part + "_T0" + id);
			foreach (string part in Armour)
				for (int id = 0; id < 8; id++) RegisterMaterial(folder + part + "_T0" + id);
		}
		for (int id = 0; id < 11; id++) RegisterMaterial("Avater/Material/Weapon/Blade_weapon_T0" + id);

		// 敵 (通常・ボスとも表の列 0 の番号)
		foreach (int[,] table in new[] { MonsterData.MonstarDBData, MonsterData.BossMonstarDBData })
		{
			for (int i = 0; i < table.GetLength(0); i++)
			{
				string path = "Enemy/Enemy_" + table[i, 0];
				// The Load check registers each enemy number once, even if it repeats in a table
				// or appears in both tables.
				if (Resources.Load(path) == null) Resources.Register(path, Enemy("Enemy_" + table[i, 0]));
			}
		}

		// 床と武器ウィンドウの武器
		for (int n = 0; n < 19; n++) Resources.Register("Floor/Floor_" + n, Build.Prefab("Floor_" + n));
		for (int n = 0; n < 11; n++) Resources.Register("Weapon/Weapon@T" + n, Build.Prefab("Weapon@T" + n));

		// BGM オブジェクト
		Music = Build.Prefab("BGMObj");
		// Music is assigned only here, and SoundSetup copies it into each controller, so calling
		// SoundSetup before Register would pass null.
		Music.tag = "BGMObj";
		Music.AddComponent<AudioSource>();
		Music.AddComponent<AudioDontDestroy>();
	}

	// SoundController に音源とクリップを付ける (各シーンの組み立てから呼ぶ)
	public static void SoundSetup(SoundController sc, GameObject listener, UIButton soundButton)
	{
		// An AudioSource already on the controller is reused and one is added only when missing;
		// the listener below follows the same rule.
		sc.audio = sc.GetComponent<AudioSource>();
		if (sc.audio == null) sc.audio = sc.gameObject.AddComponent<AudioSource>();
		// Each call makes new clips, named BGM0 to BGM3 and SE0 to SE41.
		sc.BGM = Clips("BGM", 4);
		sc.audioSoce = Clips("SE", 42);
		sc.instanceBGMObj = Music;
		if (listener.GetComponent<AudioListener>() == null) listener.AddComponent<AudioListener>();
		sc.Lisner = listener;
		sc.soundButton = soundButton;
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			clips[i] = new AudioClip();
			clips[i].name = name + i;
		}
		return clips;
	}

	static void RegisterMaterial(string path)
	{
		Material m = new Material();
		// Keeps the text after the last '/', for example Blade_weapon_T03. With no '/',
		// LastIndexOf gives -1 and the whole path is used.
		m.name = path.Substring(path.LastIndexOf('/') + 1);
		Resources.Register(path, m);
	}

	// プレイヤーのアバター: 部位ごとに SkinnedMeshRenderer を持つ子の並び
	static GameObject Avatar(string name)
	{
		GameObject root = Build.Prefab(name);
		root.AddComponent<Animator>();
		root.AddComponent<PlayerControoler>();
		root.AddComponent<CharacterControoler>();
		AvaterBuilder ab = root.AddComponent<AvaterBuilder>();
		ab.avetarObj = Build.Obj("Avater", root);
		ab.HeadObj = Parts("Face", ab.avetarObj, 5);
		ab.HeiarObj = Parts("Hair", ab.avetarObj, 5);
		ab.BodyObj = Parts("Body", ab.avetarObj, 8);
		ab.HandObj = Parts("Gloves", ab.avetarObj, 8);
		ab.PantsObj = Parts("Trousers", ab.avetarObj, 8);
		ab.FootObj = Parts("Boots", ab.avetarObj, 8);
		ab.WeaponObj = Parts("Weapon", ab.avetarObj, 11);
		// 髪の色 28 色
		ab.color = new Color[28];
		for (int i = 0; i < 28; i++)
		{
			// Red, green and blue take the same sine of h with different phase offsets; i = 0
			// gives h = 0 and about (0.5, 0.93, 0.07).
			float h = i / 28f;
			ab.color[i] = new Color(0.5f + 0.5f * Mathf.Sin(h * 6.283f), 0.5f + 0.5f * Mathf.Sin(h * 6.283f + 2.094f), 0.5f + 0.5f * Mathf.Sin(h * 6.283f + 4.189f), 1f);
		}
		return root;
	}

	static GameObject[] Parts(string part, GameObject parent, int count)
	{
		GameObject[] parts = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			parts[i] = Build.Obj(part + i, parent);
			parts[i].AddComponent<SkinnedMeshRenderer>();
		}
		return parts;
	}

	// 敵: 出現時に 0 から大きくなり、DestroyObj で逆再生して縮む
	static GameObject Enemy(string name)
	{
		GameObject root = Build.Prefab(name);
		root.AddComponent<EnemyControoler>();
		root.AddComponent<Animator>();
		// Left enabled, unlike tweens made by Build.Tween, which start disabled.
		TweenScale ts = root.AddComponent<TweenScale>();
		ts.from = Vector3.zero;
		ts.to = Vector3.one;
		ts.duration = 0.3f;
		ts.enabled = true;
		Build.Add<SkinnedMeshRenderer>("Body", root);
		return root;
	}
}
