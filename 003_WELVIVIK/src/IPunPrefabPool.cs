/// <summary>
/// When using ViewIDs manually for shared assets like scene objects, client needs to know how to create and destroy instances similar to Resources.Load and Destroy.
/// Implementing this interface allows you to use what ever method you want to Instantiate and Destroy GameObjects.
/// </summary>
public interface IPunPrefabPool
{
    /// <summary>
    /// Called to get an instance of a prefab (already instantiated).
    /// The PhotonView must be placed something (not changed) and the position and rotation won't be applied.
    ///
    /// Be sure to call SetActive(false) on the GameObject, so "new objects" are set to inactive in Instantiate.
    /// Return null, if the prefab can't be instantiated.
    /// </summary>
    UnityEngine.GameObject Instantiate(string prefabId, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation);

    /// <summary>
    /// Called to destroy a GameObject.
    /// Usually, the counterpart to the instantiate method returning a prefab instance.
    /// </summary>
    void Destroy(UnityEngine.GameObject gameObject);
}
