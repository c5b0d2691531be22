using UnityEngine;

/// <summary>
/// Townsperson: random looks, blinking, idle strolling between two markers, and an optional walk to
/// a target (for example a queue slot) and back, which pauses while the hero is pressing against
/// it.
/// </summary>
public class NPC_A : MonoBehaviour
{
    [HideInInspector] public QueuePlaceScript queuePlace;  //роль очереди выпоняет объект попадая в триггер 
    public float twMin = 5.1f; // таймер смены движения и стояния, мин              время движения назыв декоративное
    public float twMax = 12.1f; // макс.
    //================================
    [Header("0-без оружия, 1-с оружием, 2-оружие целится,3 - митинг А, 4 - митинг Б, 5 - AAA, 6 - AAA2, 7 - AAA3")]
    public float stategun; // состояние оружия , 1-с оружием
    [Header("========================")]
    public bool randomAll; //рандомное изменение всего ,кроме лица
    [Header("========================")]
    public bool randomOnlyHead; //рандомное изменение частей лица
    [Header("========================")]
    public bool noblink; // отключение моргания для лица
    [Header("========================")]
    public bool headnochange; // отключение рандомного изменения для лица
    [Header("========================")]
    public bool nobeard; // отключение бороды
    [Header("========================")]
    public bool nostop; // непрерывное движение

    public bool heroCollis; // вкл / выкл столкновение с Хироем, 2001 слои
    public bool walking; //декоративное движение для активации таймера
    public bool haveFarGear; //декоративное оружие
    public bool haveNearGear; // есть вторая меняемая часть оружия
    public bool anyCollisOnlyGround; // любое столкновение только с грунтом
    public bool walkingToTarget; // NPC двигается к цели
    public bool queueNPC; // NPC двигается в очереди
    [HideInInspector] public bool specialTargetPosition; //признак специальной цели - выскочить прям в очередь рядом с ГГ
    [HideInInspector] public bool standInPlace; //Флаг NPC стоит на том же месте, в конце очереди
    [HideInInspector] public bool standSide; //Флаг NPC стоит в боку, отключение, 0 - левый бок, 1 - правый бок
    public bool isStandSideRight; //Флаг NPC стоит в боку, отключение, 0 - левый бок, 1 - правый бок
    public NPC_A[] coherenceNPC; //массив NPC с которыми у данного NPC есть когеренция
    bool _heroCollis;
    bool _walking;

    public float speed;
    float _speed;

    bool go;
    float speedPlus = 1;

    [HideInInspector] public int numPlace = -1; // // номер занятого места , например 0- первый за воротами, для последующей сортировки, возможно последний станет первым

    void Awake()
    {
        // Negative x scale means the sprite faces right, so the art is drawn facing left. Flip()
        // and the reset on return both rely on this sign rule.
        if (transform.localScale.x < 0) isFacingRight = true; // для поворота чары, влево
        else isFacingRight = false;

        startFacingRight = isFacingRight;
        startPosition = transform.position;
        startLocalPozition = transform.localPosition;
        // The stroll bounds are copied once here, so moving posStart or posEnd later has no
        // effect.
        trStart = posStart.position;
        trEnd = posEnd.position;
        // Keep the inspector values so every OnEnable starts from the same state, whatever runtime
        // toggles changed.
        _heroCollis = heroCollis;
        _walking = walking;
        _speed = speed;
        anim.cullingMode = AnimatorCullingMode.CullCompletely;
    }

    public void OnEnable()
    {
        heroCollis = _heroCollis;
        walking = _walking;
        speed = _speed;
        anim.SetFloat("stategun", stategun);
        transform.localPosition = startLocalPozition;

        // Only target walkers reset their state. The default target is 100 units left of the start
        // point until SetTargetPostion replaces it.
        if (walkingToTarget)
        {
            targetPosition = new Vector2(startPosition.x - 100f, startPosition.y);
            isCollidedByHero = false;
            timerCollided = 0;
            timerGoToTarget = 0;
            timerGoToStartPosition = 0;
            startTimerGoToTarget = false;
            goToTarget = false;
            isGoingToTarget = false;
            goToStartPosition = false;

            timerCohStopMove = 0;
            timerCohStartMove = 0;
            cohStopMove = false;
            cohStartMove = false;
            parentNPC = null;

            // A fresh slot has positionPlace.x of 0, which the arrival code reads as "no queue
            // slot held".
            queuePlace = new QueuePlaceScript();    //создание класса

            specialTargetPosition = false;
            speedPlus = 1;
            standInPlace = false;
            numPlace = -1;
        }


        anim.SetFloat("idlemult", Random.Range(0.81f, 1.11f)); // разная скорость анимации причёски

        // Layer 20 touches only the ground. Otherwise 16 collides with the hero and 15 does not,
        // and the collision toggles below switch between these same two layers.
        if (anyCollisOnlyGround)
        {
            gameObject.layer = 20; // исключение из столкновений с с Хироем и Учёным
        } else
        {
            if (heroCollis) gameObject.layer = 16;
            else gameObject.layer = 15;
        }

        if (randomAll)
        {
            ChangeSkin();
        }
        if (randomOnlyHead)
        {
            head.sprite = spHead[Random.Range(0, spHead.Length)];
        }
    }

    public void ChangeHeroCollis()
    {
        if (heroCollis)
        {
            gameObject.layer = 15;
            heroCollis = false;
        } else
        {
            gameObject.layer = 16;
            heroCollis = true;
        }
    }

    public void HeroDoCollissing()
    {
        gameObject.layer = 16;
        heroCollis = true;
    }
    public void HeroDontCollissing()
    {
        gameObject.layer = 15;
        heroCollis = false;
    }

    public void SetAnotherHead()
    {
        head.sprite = spAnotherHead;
    }

    /// <summary>
    /// Body and both arm sets share one index, so spArmNear and spArmNear2 need at least as many
    /// entries as spBody. The far arms reuse the near arm sprites.
    /// </summary>
    public void ChangeSkin()
    {

        if (!headnochange)
        {
            head.sprite = spHead[Random.Range(0, spHead.Length)];  // смена головы
        }
        hat.sprite = spHat[Random.Range(0, spHat.Length)];  // смена шляпы
        int bodyIndex = Random.Range(0, spBody.Length); // смена туловища вместе с комплектом рук
        body.sprite = spBody[bodyIndex];
        armNear.sprite = spArmNear[bodyIndex];
        armNear2.sprite = spArmNear2[bodyIndex];
        armFar.sprite = spArmNear[bodyIndex];
        armFar2.sprite = spArmNear2[bodyIndex];
        if (haveNearGear)
        {
            // Each gear slot is filled on a 50/50 chance, otherwise left empty.
            if (Random.Range(0, 2) == 0) gearNear.sprite = spGears[Random.Range(0, spGears.Length)];
                else gearNear.sprite = null;
        }
        if (haveFarGear)
        {
            if (Random.Range(0, 2) == 0) gearFar.sprite = spGears[Random.Range(0, spGears.Length)];
            else gearFar.sprite = null;
        }
        hair.sprite = spHair[Random.Range(0, spHair.Length)];
        if (!nobeard) beard.sprite = spBeard[Random.Range(0, spBeard.Length)];
        else beard.sprite = null;
    }


    void FixedUpdate()
    {
        if (!noblink)
        {
            // Blink cycle: the eyelid object shows for shuttime, then stays hidden for a whole 1
            // to 4 seconds, since the int overload of Random.Range excludes 5.
            if (timer <= 0)
            {
                if (!mig)
                {
                    blink.SetActive(true);
                    mig = true;
                    timer = shuttime;
                }
                else
                {
                    blink.SetActive(false);
                    mig = false;
                    timer = Random.Range(1, 5);
                }
            }
            else
            {
                // This uses deltaTime, but inside FixedUpdate it returns the fixed step, the same
                // value as the walk timer.
                timer -= Time.deltaTime;
            }
        }
        if (walking)
        {
            if (timerwalk <= 0) //таймер смены движения и стояния
            {
                float phaseTime = Random.Range(twMin, twMax);
                // The timer is read before go toggles, so the walk phase lasts the full random
                // time and the stand phase a third of it, for example 9 s walking then 3 s
                // standing.
                if (go) timerwalk = phaseTime / 3;
                else timerwalk = phaseTime;
                go = !go;

            }
            else
            {
                timerwalk -= Time.fixedDeltaTime;
            }
            if (go)
            {
                if (isFacingRight)
                {
                    rb.velocity = new Vector2(speed, rb.velocity.y);
                    // Turn at either marker, so the stroll bounces between trStart and trEnd.
                    if (transform.position.x >= trEnd.x) Flip();
                }
                else
                {
                    rb.velocity = new Vector2(-speed, rb.velocity.y);
                    if (transform.position.x <= trStart.x) Flip();
                }
            } else
            {
                rb.velocity = Vector2.zero;
            }
        }
        // This runs every physics step, so all counters in it are frame counts, not seconds.
        MoveToTargetAndBack();

        // Speed is set after both movement routines, so the animator sees the final velocity.
        anim.SetFloat("speed", Mathf.Abs(rb.velocity.x));
    }
    public void Flip()
    {
        isFacingRight = !isFacingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
    /// <summary>
    /// Sets a delay in physics steps before the walk starts. Calling it again while the delay is
    /// armed does not restart it. Queue NPCs with a special target leave sooner (5 to 9) and drop
    /// hero collision.
    /// </summary>
    public void StartMoveToTarget()
    {
        if (!startTimerGoToTarget)
        {
            startTimerGoToTarget = true;

            if (queueNPC)
            {
                if (specialTargetPosition)
                {
                    timerGoToTarget = Mathf.RoundToInt(Random.Range(5, 10));
                    gameObject.layer = 15;        //отключить коллизию, исключение из столкновений с с Хироем и Учёным
                    heroCollis = false;
                }
                else
                {
                    timerGoToTarget = Mathf.RoundToInt(Random.Range(15, 50));
                }
            }
            else
            {
                // Spread of 55 to 114 steps so two NPCs don't reach the same spot at once.
                timerGoToTarget = Mathf.RoundToInt(Random.Range(55, 115)); // разброс, чтобы не столкнулось двое сразу в одном месте.
            }
            startTargetPosition = transform.position;
        }
        // Cancels a pending return home.
        timerGoToStartPosition = 0;
    }

    /// <summary>
    /// Arms a 10 to 39 step return delay only if none is running, and cancels any pending walk to
    /// the target.
    /// </summary>
    public void StartMoveToStartPosition()
    {
        if (timerGoToStartPosition == 0)
        {
            timerGoToStartPosition = Mathf.RoundToInt(Random.Range(10, 40));
        }
        timerGoToTarget = 0;
        startTimerGoToTarget = false;
    }

    /// <summary>
    /// Called by the NPC the hero touched. After 20 to 39 steps this one stops near that parent.
    /// </summary>
    public void CoherenceStopMove(NPC_A parentNPC_)
    {
        parentNPC = parentNPC_;
        timerCohStopMove = Mathf.RoundToInt(Random.Range(20, 40)); // СТОЙ
    }

    public void CoherenceStartMove()
    {
        timerCohStartMove = Mathf.RoundToInt(Random.Range(20, 40)); // И падай
    }

    /// <summary>
    /// Walk to the target and back, with pauses while the hero collides. Runs one step per physics
    /// frame.
    /// </summary>
    public void MoveToTargetAndBack() // дополнительное движение с коллизией Хироем и Учёным, движение по маршруту выполнено через Animator
    {
        // timerCollided is set to 35 on every contact frame, so this only counts down once contact
        // has ended.
        if (timerCollided > 0)
        {
            timerCollided--;
            if (timerCollided == 0)
            {
                isCollidedByHero = false;
                if (coherenceNPC.Length != 0) 
                {
                    foreach (NPC_A npc in coherenceNPC)
                        {
                            npc.CoherenceStartMove(); // скажи , чтобы опять двигали
                        }
                }
            }
        }
        if (timerGoToTarget > 0)
        {
            timerGoToTarget--;
            if (timerGoToTarget == 0)
            {
                startTimerGoToTarget = false;
                goToTarget = true;
                isGoingToTarget = true;
                goToStartPosition = false;
            }
        }

        if (timerGoToStartPosition > 0)
        {
            timerGoToStartPosition--;
            if (timerGoToStartPosition == 0)
            {
                goToStartPosition = true;
                goToTarget = false;
                isGoingToTarget = false;
            }
        }
        if (timerCohStopMove > 0)
        {
            timerCohStopMove--;
            if (timerCohStopMove == 0)
            {
                cohStopMove = true;
            }
        }
        if (timerCohStartMove > 0)
        {
            timerCohStartMove--;
            if (timerCohStartMove == 0)
            {
                cohStopMove = false;
            }
        }
        if (walkingToTarget)
        {
            // The exact x comparison rarely matches. The real arrival checks are the overshoot
            // test and the rounded test below.
            if (goToTarget && !goToStartPosition && transform.position.x != targetPosition.x) // движение к цели
            {
                // Within 0.1 of the target, turning is skipped to avoid left-right flicker around
                // a queue end at the same spot.
                if ((targetPosition.x > transform.position.x && targetPosition.x - transform.position.x < 0.1f) || 
                           (targetPosition.x < transform.position.x && transform.position.x - targetPosition.x < 0.1f))
                {
                    minimalMove = true; // граница, для минуя операции flip - из-за колебания, когда конец очереди на этом же месте
                    specialTargetPosition = false;
                    speedPlus = 1f;
                } else
                {
                    minimalMove = false;
                }

                // Past the target, seen from the start side, means it is walking back, so it must
                // not turn toward the target again.
                if ((startPosition.x > targetPosition.x && transform.position.x < targetPosition.x) ||
                      (startPosition.x < targetPosition.x && transform.position.x > targetPosition.x))
                {
                    isGoingToTarget = false; // если идёт не в цель цель, а обратно (как в случае очереди)
                }

                if (isGoingToTarget && !minimalMove)
                {
                    if (isFacingRight && transform.position.x > targetPosition.x) // Дёрг влево
                    {
                        Flip();
                        Debug.Log("isFacingRight Flip()");
                    }
                    if (!isFacingRight && transform.position.x < targetPosition.x) // Дёрг вправо
                    {
                        Flip();
                        Debug.Log("!isFacingRight Flip()");
                    }
                }

  

                // Run ahead 3.5 times faster until more than 3.5 units right of the hero, then
                // collide with the hero again.
                if (specialTargetPosition) // двигаться к цели быстрее, отбигая в сторону Хиро
                {
                    speedPlus = 3.5f;
                    if (transform.position.x > Hero.instance.gameObject.transform.position.x + 3.5f)
                    {
                        gameObject.layer = 16;
                        heroCollis = true;
                        specialTargetPosition = false;
                    }
                }

                if (parentNPC) /// есть когерентный NPC
                {
                    // Freezes only while within 5 units of the NPC that sent the stop.
                    if (cohStopMove && Mathf.Abs(transform.position.x - parentNPC.transform.position.x) < 5f)
                    {
                        rb.velocity = new Vector2(0f, rb.velocity.y);
                    } else
                    {

                        // idle left
                        if (isCollidedByHero && transform.position.x > targetPosition.x && Hero.instance.gameObject.transform.position.x < transform.position.x)
                        {
                            rb.velocity = new Vector2(0f, rb.velocity.y);
                        } else if (transform.position.x > targetPosition.x)
                        {
                            rb.velocity = new Vector2(-speed * speedPlus, rb.velocity.y);
                        }

                        // idle right
                        if (isCollidedByHero && transform.position.x < targetPosition.x && Hero.instance.gameObject.transform.position.x > transform.position.x)
                        {
                            rb.velocity = new Vector2(0f, rb.velocity.y);
                        }
                        else if (transform.position.x < targetPosition.x)
                        {
                            rb.velocity = new Vector2(speed * speedPlus, rb.velocity.y);
                        }
                    }
                }
                else
                {
                    if (!cohStopMove)
                    {
                        // idle left
                        if (isCollidedByHero && transform.position.x > targetPosition.x && Hero.instance.gameObject.transform.position.x < transform.position.x)
                        {
                            rb.velocity = new Vector2(0f, rb.velocity.y);
                        }
                        else if (transform.position.x > targetPosition.x)
                        {
                            rb.velocity = new Vector2(-speed * speedPlus, rb.velocity.y);
                        }

                        // idle right
                        if (isCollidedByHero && transform.position.x < targetPosition.x && Hero.instance.gameObject.transform.position.x > transform.position.x)
                        {
                            rb.velocity = new Vector2(0f, rb.velocity.y);
                        }
                        else if (transform.position.x < targetPosition.x)
                        {
                            rb.velocity = new Vector2(speed * speedPlus, rb.velocity.y);
                        }
                    } else
                    {
                        rb.velocity = new Vector2(0f, rb.velocity.y);
                    }
                }

                // Overshoot test for arrival, measured along the start-to-target direction.
                if ((startPosition.x > targetPosition.x && transform.position.x <= targetPosition.x) ||
                      (startPosition.x < targetPosition.x && transform.position.x >= targetPosition.x)) // Остановка - цель достигнута
                {
                    if (queueNPC) {
                        // Queue members snap back onto the exact slot x and face right.
                        if (startPosition.x < targetPosition.x && transform.position.x > targetPosition.x)         //исправление остановки в очереди
                        {
                            transform.position = new Vector2(targetPosition.x, transform.position.y);             //исправление остановки в очереди
                        } else if (startPosition.x > targetPosition.x && transform.position.x < targetPosition.x) //исправление остановки в очереди
                        {
                            transform.position = new Vector2(targetPosition.x, transform.position.y);             //исправление остановки в очереди
                        }

                        if (!isFacingRight) Flip();
                        specialTargetPosition = false;
                        speedPlus = 1f;
                    }
                    if (standSide)
                    {
                        standSide = false;
                        if (isStandSideRight && !isFacingRight) Flip();
                        if (!isStandSideRight && isFacingRight) Flip();
                    }
                    rb.velocity = new Vector2(0f, rb.velocity.y);
                    goToTarget = false;
                    //место в очереди занято -  для ученого
                    if (queuePlace.positionPlace.x != 0f)   //место в очереди занято -  для ученого
                    {
                        queuePlace.isStandingByNPC = true;     //место в очереди занято -  для ученого         Только свободный слоты. Логика: если объект чтобы встал в очередь то рпрямо позиционируется, а если нет, то позиция ноль. используем флаг
                        specialTargetPosition = false;
                        speedPlus = 1f;
                    }
                }
            }

            //рассинхрон при достижении цели, когда скорость движения одинаковая - округляем до 1 знака для исключения плавающей ошибки
            if (goToTarget && !goToStartPosition && Mathf.Round(transform.position.x * 10f) / 10f == Mathf.Round(targetPosition.x * 10f) / 10f) // Остановка
            {
                rb.velocity = new Vector2(0f, rb.velocity.y);
                goToTarget = false;
                //место в очереди занято - если объект физически не будет двигаться до цели
                if (queuePlace.positionPlace.x != 0f)     //место в очереди занято -  для ученого            Только свободные слоты. Логика: если объект чтобы встал в очередь то позиционируется, а если нет, то позиция ноль. используем флаг
                {
                    queuePlace.isStandingByNPC = true; //место в очереди занято -  для ученого           объект физически не будет двигаться до цели, но занимают место
                    specialTargetPosition = false;
                    speedPlus = 1f;

                }
                if (queueNPC && !isFacingRight) // для Ученого, иначе меняет ориентацию и объект больше не участвует в очереди
                {
                    Flip(); 
                }

            }
            //идти назад, на цель старта
            if(!goToTarget && goToStartPosition)
            {
                if (isFacingRight && transform.position.x > startPosition.x) Flip();
                if (!isFacingRight && transform.position.x < startPosition.x) Flip();
                // idle left
                if (isCollidedByHero && transform.position.x > startPosition.x && Hero.instance.gameObject.transform.position.x < transform.position.x)
                {
                    rb.velocity = new Vector2(0f, rb.velocity.y);
                }
                else if (transform.position.x > startPosition.x)
                {
                    rb.velocity = new Vector2(-speed * 4, rb.velocity.y);
                }

                // idle right
                if (isCollidedByHero && transform.position.x < startPosition.x && Hero.instance.gameObject.transform.position.x > transform.position.x)
                {
                    rb.velocity = new Vector2(0f, rb.velocity.y);
                }
                else if (transform.position.x < startPosition.x)
                {
                    rb.velocity = new Vector2(speed * 4, rb.velocity.y);
                }


                // Home is reached once it passes the start on the side away from the target. The
                // facing is restored from the sign rule set in Awake, not with Flip().
                if ((startPosition.x > targetPosition.x && transform.position.x >= startPosition.x) ||
                       (startPosition.x < targetPosition.x && transform.position.x <= startPosition.x)) // если отбежал назад
                {
                    rb.velocity = new Vector2(0f, rb.velocity.y);
                    goToStartPosition = false;
                    if (startFacingRight)
                    {
                        isFacingRight = true;
                        Vector3 theScale = transform.localScale;
                        theScale.x = Mathf.Abs(theScale.x) * -1;
                        transform.localScale = theScale;
                    } else
                    {
                        isFacingRight = false;
                        Vector3 theScale = transform.localScale;
                        theScale.x = Mathf.Abs(theScale.x);
                        transform.localScale = theScale;
                    }
                }
            }
        }
    }

    public void GoToTargetPosition()
    {
        goToTarget = true;
        isGoingToTarget = true;
        goToStartPosition = false;
    }

    /// <summary>
    /// Queue NPCs rebase startPosition to where they are now, so direction tests measure from the
    /// current spot.
    /// </summary>
    public void SetTargetPostion(Vector2 pos)
    {
        if (queueNPC)
        {
            startPosition = transform.position;
            targetPosition = pos;           //очередь, назад рулить еще повернется, для очереди сделать startPosition = transform.position;
        } else
        { 
            targetPosition = pos;
        }
    }

    public void DisableSpecialTargetPosition()
    {
        specialTargetPosition = false;
        speedPlus = 1f;
    }

    /// <summary>
    /// The sign is inverted: a positive scaleFlag means face left and a negative one means face
    /// right. 0 leaves the side unchanged.
    /// </summary>
    public void SetTargetStandSideInt(float scaleFlag) // 0 - левый бок, 1 - правый бок
    {
        standSide = true;
        if (scaleFlag > 0)   // -1 если левый бок,   1 - если правый бок
        {
            isStandSideRight = false;
        } else if (scaleFlag < 0)
        {
            isStandSideRight = true;
        }

    }

    public Vector2 GetTargetPosition()
    {
        return targetPosition;
    }

    /// <summary>
    /// Layer 10 is hero-to-NPC contact. Partners are told to stop only on the first contact frame.
    /// Every contact frame resets the 35-step pause.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        if (walkingToTarget && collision.gameObject.layer == 10) //// 10 - коллизия Hero и NPC
        {
            //cbl правила для когеренций
            if (coherenceNPC.Length != 0 && !isCollidedByHero) // только первое столкновение
            {
                foreach (NPC_A npc in coherenceNPC)
                    {
                        npc.CoherenceStopMove(this); // скажи , чтобы LOOSER STOP
                    }
            }

            timerCollided = 35; // время после которого , NPC восстанавливает движение
            isCollidedByHero = true;
        }
    }

    //MOVE TO TARGET
    int timerGoToTarget = 0;
    bool startTimerGoToTarget = false;
    bool goToTarget = false; // цель
    bool isGoingToTarget = false; // true если движемся к цели (для очередей важно так как для них в направления движения начала строится MOVE TO TARGET), если от цели объект false
    //MOVE TO START POSITION
    int timerGoToStartPosition = 0;
    bool goToStartPosition = false; // назад
    bool isCollidedByHero = false; //ответный объект на столкновение
    //COHERENCE
    int timerCohStopMove = 0;
    int timerCohStartMove = 0;
    bool cohStopMove = false;
    bool cohStartMove = false;
    [HideInInspector] public Vector3 startPosition;
    [HideInInspector] public Vector3 startLocalPozition;
    Vector3 targetPosition;
    Vector3 startTargetPosition;
    NPC_A parentNPC = null;
    bool startFacingRight = false;
    bool minimalMove = false;

    //TIMER HITTING GROUND
    int timerCollided = 0;






    public SpriteRenderer head;
    public SpriteRenderer hat;
    public SpriteRenderer beard;
    public SpriteRenderer hair;
    public SpriteRenderer body;
    public SpriteRenderer armNear;
    public SpriteRenderer armNear2;
    public SpriteRenderer armNear3;
    public SpriteRenderer gearNear;
    public SpriteRenderer armFar;
    public SpriteRenderer armFar2;
    public SpriteRenderer armFar3;
    public SpriteRenderer gearFar;
    public SpriteRenderer legNear;
    public SpriteRenderer legNear2;
    public SpriteRenderer legNear3;
    public SpriteRenderer legFar;
    public SpriteRenderer legFar2;
    public SpriteRenderer legFar3;
    public SpriteRenderer tors;

    public Sprite[] spHead;
    public Sprite[] spHat;
    public Sprite[] spBeard;
    public Sprite[] spHair;
    public Sprite[] spBody;
    public Sprite[] spArmNear;
    public Sprite[] spArmNear2;
    public Sprite[] spGears;


    public Sprite spAnotherHead;

    public Animator anim;
    public Rigidbody2D rb;

    public GameObject blink;

    public float timer;
    public float shuttime;
    public float timerwalk;

    bool mig;
    bool isFacingRight;


    public Vector3 trStart;
    public Vector3 trEnd;


    public Transform posStart;
    public Transform posEnd;
}
