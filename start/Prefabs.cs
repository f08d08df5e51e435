// The prefabs the code loads by Resources path, built as their files would hold them: components, children, and the fields that name them.
using UnityEngine;

static class Prefabs
{
	public static void Register()
	{
		// the map chips: their atlas, the pooled chip and mask sprites
		Host.RegisterPrefab("Map/MapChip/MapChipAtlas2", go => go.AddComponent<UIAtlas>().spriteMaterial = new Material((Shader)null));
		Host.RegisterPrefab("Map/MapChipBackFront", go => go.AddComponent<UISprite>());
		Host.RegisterPrefab("Map/MapChipMask", go => go.AddComponent<UISprite>());
		// an enemy of the shipped data, or a fang's (its template's enemy_no, 1 to 4): its sprite, moved by a tween
		for (int no = 1; no <= 4; no++)
		{
			Host.RegisterPrefab("Enemys/Enemy" + no.ToString("0000"), go => {
				go.AddComponent<TweenPosition>();
				EnemyManager enemy = go.AddComponent<EnemyManager>();
				enemy._spriteEnemy = Child(go, "Sprite").AddComponent<UISprite>();
				// a serialized string is never null: the animation frames not set are empty
				for (int i = 0; i < enemy.attackAnimeName.Length; i++) enemy.attackAnimeName[i] = enemy.specialAnimeName[i] = "";
				// the hit effects it copies, the damage number and the miss shown over it
				enemy.hitPrefab = Child(go, "hitPrefab");
				enemy.criticalPrefab = Child(go, "criticalPrefab");
				enemy.effectDamage = Child(go, "effectDamage");
				enemy.effectDamage.AddComponent<Animation>();
				enemy.effectDamage.AddComponent<DispNumber>().label = enemy.effectDamage.AddComponent<UILabel>();
				enemy.effectDamageMiss = Child(go, "effectDamageMiss");
				Child(enemy.effectDamageMiss, "Sprite0").AddComponent<UISprite>();
			});
			Host.RegisterPrefab("Enemy" + no.ToString("0000") + "Atlas", go => go.AddComponent<UIAtlas>());
		}
		// a PVP unit's team icon and HP gauge over its sprite
		for (int team = 1; team <= 2; team++)
			Host.RegisterPrefab("Game/TeamIcon" + team + "Prefab", go => {
				PVPTeamIconManager icon = go.AddComponent<PVPTeamIconManager>();
				icon.spriteTeam = Child(go, "spriteTeam").AddComponent<UISprite>();
				icon.hpbar = Child(go, "hpbar").AddComponent<UIProgressBar>();
				icon.aura = Child(go, "aura");
			});
		Host.RegisterPrefab("Game/Sprite(Cursor)", go => go.AddComponent<UISprite>());
		Host.RegisterPrefab("Game/Sprite(StatusIcon)", go => { go.AddComponent<UISprite>(); go.AddComponent<StatusIconManager>(); });
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
