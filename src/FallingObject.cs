using UnityEngine;
using TMPro;


    /// <summary>
    /// Food item that falls while the game is on and attaches to the basket when caught.
    /// </summary>
    public class FallingObject : MonoBehaviour
    {
        public float speed = 2.5f; //how fast the fruits fall
        public float gravity = 9.8f; //what should be the gravity of the fruits
        private Spawner spawner;
        private UIController UI;

        public float protein;

        private void Start()
        {
            spawner = FindObjectOfType<Spawner>();
            UI = FindObjectOfType<UIController>();
        }

        void Update()
        {
            //only when food tag it falls down
            if (UI.gameOn)
            {
                if (gameObject.tag == "Food")
                {
                    if (spawner != null)
                    {
                        // Uses the spawner's shared speed so all items fall at the same rate; the
                        // local speed is only a fallback.
                        transform.position += Vector3.down * spawner.speed * Time.deltaTime;
                    }
                    else
                    {
                        //if the spawner is null for some reason
                        transform.position += Vector3.down * speed * Time.deltaTime;
                    }
                }
            }               
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            //So when the food goes into the basket all those functions are disabled.
            if (collision.CompareTag("Basket"))
            {
                // Parenting to the basket makes the caught item follow the basket as it moves.
                transform.parent = collision.transform;
                gameObject.transform.position = collision.transform.position;
                gameObject.tag = "InBasket"; //makes sure that the same object (food) won't be stored in the arrays
                // Disabling the collider stops this item from triggering the basket again.
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                foreach (TextMeshProUGUI txt in gameObject.GetComponentsInChildren<TextMeshProUGUI>())
                {
                    txt.enabled = false;
                }
                Destroy(gameObject.GetComponent<ItemInfo>());
            }
            if (collision.CompareTag("Floor"))
            {
                // Only items still tagged Food are destroyed; caught items have been retagged and
                // stay.
                if (gameObject != null && gameObject.tag == "Food" && gameObject.tag != "InBasket")
                {
                    Destroy(gameObject); //destroy when the food hits the floor
                }
                return;
            }                      
        }
    }
