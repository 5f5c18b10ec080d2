/*
 * A hazard that reacts once to a collision with a Player-tagged object. It spawns a particle
 * effect 3 units above itself, plays its sound and adds 0.5 to PlayerStats.checkPointTime. It then
 * hides its children for 10 seconds before it can trigger again.
 */
using UnityEngine;
using System.Collections;

public class ObectBomb : MonoBehaviour
{
    public GameObject particlePrefab;
    public AudioSource bombsound;
    bool isHit;
    GameObject effect;
    void Start()
    {
        isHit = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {

        // isHit blocks any repeat trigger until HideObject resets it.
        if (isHit) return;

        if (collision.gameObject.tag == "Untagged") return;

        if (collision.gameObject.tag == "Player")
        {
            isHit = true;
            Debug.Log("Object Bomb : " + collision.gameObject.tag);

            effect = (GameObject)Instantiate(particlePrefab, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z), Quaternion.identity);

            bombsound.Play();

            PlayerStats.instance.checkPointTime += 0.5f;

            StartCoroutine(HideObject(10));

        }
    }
    /// <summary>
    /// Only the children are turned off, so this component stays active and the coroutine can
    /// finish, show them again and re-arm the bomb.
    /// </summary>
    IEnumerator HideObject(float duration)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(duration);

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        isHit = false;
    }
}
