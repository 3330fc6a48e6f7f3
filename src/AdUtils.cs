using UnityEngine;
using GoogleMobileAds.Api;

public class AdUtils : MonoBehaviour
{

    private InterstitialAd interstitial;
    public static bool JUST_DIED = false;
    public static int counter = 5;
    public static int frecuency = 5;

    /// <summary>
    /// Muestra un interstitial en pantalla si las condiciones del juego lo permiten.
    /// Condiciones necesarias del juego para que puedan mostrarse anuncios:
    /// 
    /// -> El nivel actual no puede ser uno de los niveles sin anuncios definido en LevelConfig
    /// -> La variable AD_MOB debe estar a true en la clase Config
    /// -> La variable JUST_DIED debe estar a true, para que el anuncio solo aparezca la primera vez que morimos despues de entrar en el nivel.
    /// 
    /// </summary>
    public static void showInterstitialStatic ()
    {

        // JUST_DIED is cleared even when ads are refused, so a later call only acts after a new
        // death.
        if (LevelConfig.IsActualNotElegibleForAds () || !Config.AD_MOB || !JUST_DIED) {
            JUST_DIED = false;
            return;
        }

        JUST_DIED = false;

        GameObject admobObject = GameObject.FindGameObjectWithTag ("AdMobObject");

        if (admobObject != null) {

            AdUtils adMobController = admobObject.GetComponent<AdUtils> ();

            // Deaths count down before showing. With counter at 5, deaths one to five each load an
            // ad and the sixth shows one.
            if (counter > 0) {
                counter--;
                adMobController.requestInterstitial ();

            } else {

                adMobController.showInterstitial ();
				FabricAnalyticsUtils.AdMobShow();

            }
            
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Kept across scene loads so the tag lookup still finds this object.
        DontDestroyOnLoad(this.transform.gameObject);
        
    }

    void Start ()
    {
        GameData.InitAddMode();
    }

    public void requestInterstitial()
    {

        string adUnitId = "ca-app-pub-0000000000000000/0000000000";


        if (interstitial != null)
            interstitial.Destroy();

        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);

    }

    public void showInterstitial()
    {
        if (this.interstitial != null && this.interstitial.IsLoaded())
        {
            interstitial.Show();
            // Reset only after a real show. Otherwise counter stays 0 and the next death tries
            // again.
            counter = frecuency;
        }
        else
        {
            requestInterstitial ();
        }
    }
}
