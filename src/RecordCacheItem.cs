/// <summary>
/// RecordCache に入るマスターデータ。GetId がキャッシュのキー。
/// </summary>
public interface RecordCacheItem
{
	long GetId();
}
