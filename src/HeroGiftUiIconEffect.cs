/*
 * Animates the hero gift shop icon by cycling four frames, and hides it once no hero pack can be
 * bought. It checks this on enable and again whenever HeroGfitManager raises the static event
 * after a purchase.
 */
using UnityEngine;

public class HeroGiftUiIconEffect : MonoBehaviour
{
    public delegate void HeroGiftCantBuy();
		
    public static event HeroGiftCantBuy _heroGiftCantBuy;
    public GameObject[] icons;
    public GameObject bg;
    private float time = 0;
    private int index = 0;
    private float interval = 0.3f;

    void OnEnable()
    {
        // When nothing can be bought, the object turns itself off without subscribing.
        if (!HeroGfitManager.canBuyHeroGift())
        {
            gameObject.SetActive(false);
            return;
        }
        _heroGiftCantBuy += Handle_HeroGiftCantBuy;
    }

    void OnDisable()
    {
        _heroGiftCantBuy -= Handle_HeroGiftCantBuy;
    }

    public static void OnHeroGiftCantBuy()
    {
        if (_heroGiftCantBuy != null)
        {
            _heroGiftCantBuy();
        }
    }

    void Handle_HeroGiftCantBuy()
    {
        if (!HeroGfitManager.canBuyHeroGift())
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The interval is set before the frame is shown, so frames 0 to 2 each stay up for 0.3s
        // and frame 3 stays up for 1.5s.
        time += Time.deltaTime;
        if (time >= interval)
        {
            if (index % 4 == 3)
            {
                interval = 1.5f;
            }else
            {
                interval = 0.3f;
            }
            icons[0].SetActive(false);
            icons[1].SetActive(false);
            icons[2].SetActive(false);
            icons[3].SetActive(false);
            icons[index % 4].SetActive(true);
            index++;
            time = 0;
        }
    }
}
