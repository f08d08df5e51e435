/*
 * Callback signature that receives a PoolableObject and returns nothing.
 */
namespace TextEngine
{
    internal delegate void ObjectPoolHandler(PoolableObject obj);
}
