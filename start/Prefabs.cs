// The prefabs whose fields name a child of another name or hold set values, built in code as their files would hold them.
using UnityEngine;

static class Prefabs
{
	public static void Register()
	{
		// the map chips' atlas, its material given the stage's texture
		Host.RegisterPrefab("Map/MapChip/MapChipAtlas2", () => {
			GameObject go = new GameObject("MapChipAtlas2");
			go.AddComponent<UIAtlas>().spriteMaterial = new Material((Shader)null);
			return go;
		});
		// an enemy of the shipped data, or a fang's (its template's enemy_no, 1 to 4): the bundle of its atlas and its prefab
		for (int no = 1; no <= 4; no++)
		{
			string name = "Enemy" + no.ToString("0000");
			Host.RegisterPrefab(name + "Atlas", () => {
				GameObject go = new GameObject(name + "Atlas");
				go.AddComponent<UIAtlas>();
				return go;
			});
			Host.RegisterPrefab(name + "Atlas/" + name, () => Enemy(name));
		}
		// the enemy whose effects a bundle's enemy copies: the hit effects, the damage number and the miss shown over it
		Host.RegisterPrefab("Enemys/Enemy", () => {
			GameObject go = Enemy("Enemy");
			EnemyManager enemy = go.GetComponent<EnemyManager>();
			enemy.effectDamage = Child(go, "effectDamage");
			enemy.effectDamage.AddComponent<Animation>();
			enemy.effectDamage.AddComponent<DispNumber>().label = enemy.effectDamage.AddComponent<UILabel>();
			Child(Child(go, "effectDamageMiss"), "Sprite0").AddComponent<UISprite>();
			return go;
		});
	}

	// its sprite "Sprite", moved by a tween
	static GameObject Enemy(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<TweenPosition>();
		EnemyManager enemy = go.AddComponent<EnemyManager>();
		enemy._spriteEnemy = Child(go, "Sprite").AddComponent<UISprite>();
		// a serialized string is never null: the animation frames not set are empty
		for (int i = 0; i < enemy.attackAnimeName.Length; i++) enemy.attackAnimeName[i] = enemy.specialAnimeName[i] = "";
		return go;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
