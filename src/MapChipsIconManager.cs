/// <summary>
/// アイテム・マップチップのアイコンのアトラス
/// </summary>
public class MapChipsIconManager : IconAtlasManager<MapChipsIconManager> {
}
