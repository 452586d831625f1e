/*
 * Drives a flying reward pickup across the screen. Initial picks a colour and speed ranges for the
 * reward type and places the pickup above maxHeight just past one screen edge. Update then moves
 * it steadily sideways while easing it toward random heights until it nears the far edge. A click
 * while active plays the disappear animation and a pickup effect, asks RewardPlayerController to
 * grant the reward, and returns it to the pool three seconds later. Reaching the far edge instead
 * glides it off screen and deactivates it with no reward.
 */
using System.Collections;
using UnityEngine;

public class Pumpkin : MonoBehaviour
{
    [Space(10)]
    [Header("Particle Settings:")]
    public GameObject effectPickUpCoin;
    public GameObject effectPickUpGem;
    public ParticleSystem effectFly;

    [Space(10)]
    [Header("Color items setting:")]
    public Color healthColor;
    public Color stamimaColor;
    public Color coinColor;
    public Color gemColor;
    public Color supportRocketColor;

    /// <summary>
    /// Vertical band the pickup wanders in; it enters and leaves at maxHeight + 1.
    /// </summary>
    public float maxHeight = 4.8f;
    public float minHeight = 2.5f;
    /// <summary>
    /// Extra distance past the screen edge for the start and end points.
    /// </summary>
    public float offset = 1f;
    [Space(10)]
    [Header("Random move Settings")]
    public float minSpeedX = 0.5f;
    public float maxSpeedX = 1.5f;
    public float minSpeedY = 0.5f;
    public float maxSpeedY = 1.5f;

    private float currentMinSpeedX;
    private float currentMaxSpeedX;
    private float currentMinSpeedY;
    private float currentMaxSpeedY;

    private Animator anim;
    private RewardPlayerController rewardController;
    private TypeReward intialTypeReward;

    //Setup Postion:
    private bool fromRight;
    /// <summary>
    /// The two off-screen x positions; fromRight tells which one is the start.
    /// </summary>
    private float startPosX;
    private float endPosX;
    private float offsetRandom;

    /// <summary>
    /// True while the pickup is flying and clickable; cleared on click or at the far edge.
    /// </summary>
    private bool isActive;


    //For Random Move
    private bool isUp;
    private float targetPosY;
    float currentSpeedX;
    float currentSpeedY;

    float screenProperty;
    void Awake()
    {
        // The float cast keeps the fraction, e.g. 1920 / 1080 gives 1.78 rather than 1.
        screenProperty = (float)Screen.width / Screen.height;
        anim = GetComponent<Animator>();
        rewardController = FindObjectOfType<RewardPlayerController>();
    }

    public void Initial(TypeReward typeReward)
    {
        this.intialTypeReward = typeReward;
        // A reward type with no case here keeps the speed ranges and colour from the previous
        // Initial call.
        switch (typeReward)
        {
            case TypeReward.Coin:
                effectFly.startColor = coinColor;
                currentMaxSpeedX = maxSpeedX + 2f;
                currentMinSpeedX = minSpeedX + 1f;
                currentMaxSpeedY = maxSpeedY + 2f;
                currentMinSpeedY = minSpeedY + 1f;
                break;
            case TypeReward.Gem:
                currentMaxSpeedX = maxSpeedX + 3f;
                currentMinSpeedX = minSpeedX + 2f;
                currentMaxSpeedY = maxSpeedY + 3f;
                currentMinSpeedY = minSpeedY + 2f;
                effectFly.startColor = gemColor;
                break;

            case TypeReward.FullHealth:
                currentMaxSpeedX = maxSpeedX;
                currentMinSpeedX = minSpeedX;
                currentMaxSpeedY = maxSpeedY;
                currentMinSpeedY = minSpeedY;
                effectFly.startColor = healthColor;
                break;
            case TypeReward.FullStamina:
                currentMaxSpeedX = maxSpeedX;
                currentMinSpeedX = minSpeedX;
                currentMaxSpeedY = maxSpeedY;
                currentMinSpeedY = minSpeedY;
                effectFly.startColor = stamimaColor;
                break;
            case TypeReward.SupportRocket:
                currentMaxSpeedX = maxSpeedX;
                currentMinSpeedX = minSpeedX;
                currentMaxSpeedY = maxSpeedY + 2.5f;
                currentMinSpeedY = minSpeedY + 2f;
                effectFly.startColor = supportRocketColor;
                break;
        }
        isActive = true;
        // With aspect 1.78 and offset 1, the two points sit 7.4 units either side of the camera.
        var posXRight = Camera.main.transform.position.x + 3.6f * screenProperty + offset;
        var posXLeft = Camera.main.transform.position.x - 3.6f * screenProperty - offset;
        fromRight = Random.Range(0, 2) > 0 ? true : false;
        startPosX = fromRight ? posXRight : posXLeft;
        endPosX = fromRight ? posXLeft : posXRight;

        // Set up move start point setting:
        transform.position = new Vector3(startPosX, maxHeight + 1f);

        // The first target height is drawn from the start height, maxHeight + 1: toward maxHeight
        // going up, or toward minHeight going down.
        isUp = Random.Range(0, 2) > 0 ? true : false;
        targetPosY = isUp ? Random.Range(transform.position.y, maxHeight) : Random.Range(minHeight, transform.position.y);

        // The first leg uses a fixed 0.5 to 2 speed, not the per-type range; the sign sends it
        // toward endPosX.
        currentSpeedX = fromRight ? -Random.Range(0.5f, 2f) : Random.Range(0.5f, 2f);
        currentSpeedY = Random.Range(currentMinSpeedY, currentMaxSpeedY);

        // Animation speed follows horizontal speed; Abs because leftward speeds are negative.
        anim.speed = Mathf.Abs(currentSpeedX);
        effectFly.Play();
    }

    void Update()
    {
        if (!isActive) return;
        // Within 0.5 units of endPosX, it glides to 1 unit past endPosX (onward in its direction)
        // and above maxHeight, then deactivates. Clearing isActive stops Update.
        if (Mathf.Abs(transform.position.x - endPosX) < 0.5f)
        {
            isActive = false;
            // E.g. with start 7.4 and end -7.4, Sign gives -1 and the glide aims at x -8.4.
            StartCoroutine(CoroutineDeactive(new Vector3(endPosX + Mathf.Sign(endPosX - startPosX), maxHeight + 1f)));
        }
        // Within 0.02 of the target height, RandomBehaviours picks the next leg.
        if (Mathf.Abs(transform.position.y - targetPosY) < 0.02f)
        {
            // Random Until deactive:
            RandomBehaviours();
        }

        // X moves linearly; Y closes a fraction deltaTime * currentSpeedY of the remaining gap
        // each frame, about 3% at speed 2 and 60 fps, so it slows near the target without
        // overshooting.
        transform.position = new Vector3(transform.position.x + Time.deltaTime * currentSpeedX,
                                         Mathf.Lerp(transform.position.y, targetPosY, Time.deltaTime * currentSpeedY));
    }

    IEnumerator CoroutineDeactive(Vector3 positionDeactive)
    {

        // Glides at the vertical speed until within about 0.32 units (square distance 0.1), then
        // hides the object with SetActive(false) instead of despawning it.
        while (Vector3.SqrMagnitude(transform.position - positionDeactive) > 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, positionDeactive, Time.deltaTime * currentSpeedY);
            yield return null;
        }

        gameObject.SetActive(false);
    }

    void RandomBehaviours()
    {
        // Direction alternates each leg, and offsetRandom pushes the target away from the current
        // height, e.g. at y 3.5 going down with offset 0.4 the target lies between minHeight and
        // 3.1.
        isUp = isUp ? false : true;
        offsetRandom = Random.Range(0f, 1f);
        targetPosY = isUp ? Random.Range(transform.position.y + offsetRandom, maxHeight) : Random.Range(minHeight, transform.position.y - offsetRandom);

        // The sign never changes, so the pickup never turns back horizontally.
        currentSpeedX = fromRight ? -Random.Range(currentMinSpeedX, currentMaxSpeedX) : Random.Range(currentMinSpeedX, currentMaxSpeedX);
        currentSpeedY = Random.Range(currentMinSpeedY, currentMaxSpeedY);

        anim.speed = Mathf.Abs(currentSpeedX);
    }

    void OnMouseDown()
    {
        // Ignored when inactive or after the player dies; clearing isActive lets each flight be
        // clicked only once.
        if (isActive && !GameManager.Instance.isPlayerDie)
        {
            // Restores normal speed so the disappear clip plays at its normal rate.
            anim.speed = 1f;
            isActive = false;
            effectFly.Stop();

            anim.SetTrigger("disappear");
            // Only coin and gem rewards spawn a pickup effect here.
            switch (intialTypeReward)
            {
                case TypeReward.Coin:
                    SmartPool.Spawn(effectPickUpCoin, transform.position, Quaternion.identity);
                    break;
                case TypeReward.Gem:
                    SmartPool.Spawn(effectPickUpGem, transform.position, Quaternion.identity);
                    break;
            }
            StartCoroutine(PumpkinDeadProcess());
            AudioManager.Instance.GameplaySound.PlaySoundClickItem();

        }
    }

    private IEnumerator PumpkinDeadProcess()
    {
        // The reward is granted at once; the object then stays three seconds before returning to
        // the pool.
        rewardController.ActiveRewardKillPumpkin(intialTypeReward, transform.position);
        yield return new WaitForSeconds(3);
        SmartPool.Despawn(gameObject);
    }

}
