/*
 * Singleton store for a three-slot fang array and a fang list; EquipBackuped marks whether
 * EquipFangs holds saved equipment.
 */
using System.Collections.Generic;
using PellevoLib.CS;

/// <summary>
/// チュートリアルやイベントで装備・所持ファングを差し替える間、元のものを預かる
/// </summary>
public class FangBackupData : Singleton<FangBackupData> {
	/// <summary>EquipFangs に元の装備を預かっている</summary>
	public bool EquipBackuped;
	public MonsterFang[] EquipFangs = new MonsterFang[3];
	public List<MonsterFang> Fangs = new List<MonsterFang>();

	private FangBackupData() {
	}
}
