using UnityEngine;

public class DestroyedBlastObject : MonoBehaviour
{
    public int destroyedTime;

    // Start is called before the first frame update
    void Start()
    {
        // Invoke takes seconds, so the whole-number destroyedTime is the effect's lifetime in
        // seconds.
        Invoke("FuncDestroyed", destroyedTime);

    }

    private void FuncDestroyed()
    {
        Destroy(this.gameObject);
    }
}
