/*
 * Runs one boxer, either the human player or the CPU, in a two-fighter match. Start loads stats
 * and moves from the selected item, applies the skin, restores any life carried in RoundManager
 * and begins energy recharge. Update then reads input (keys, or a simple approach rule for the
 * CPU), moves relative to the camera and turns toward the enemy. An attack spends energy and
 * raises OnPunch, which AnimController turns into an animation; when OnClimax later reaches
 * CheckHit, range, dodge and guard are resolved and the enemy is damaged. Life and energy are
 * clamped properties, and life reaching zero notifies RoundManager once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxerController : MonoBehaviour
{
    //References
    private BoxerController enemy;

    /// <summary>
    /// Shadow projector whose target is set to the selected skin's transform in SetShadowTarget.
    /// </summary>
    public DynamicShadowProjector.DrawTargetObject dto;
    public AudioBoxer sound;

    /// <summary>
    /// When set, input comes from CPUInputs and AttackLoopCPU instead of keys, forward input is
    /// inverted, and life gets a rank bonus.
    /// </summary>
    [Header("CPU Setup")] public bool isCPU;

    /// <summary>
    /// The names double as animator trigger ids: DoAttack sends moveId.ToString() through OnPunch,
    /// and SetFx looks for Left, Right or Combo in them.
    /// </summary>
    public enum MoveIds
    {
        Combo1, Combo2, Combo3, HookLeft, HookRight, JabLeft, JabRight, UppercutLeft, UppercutRight
    }

    /// <summary>
    /// AnimEvents passes sides as ints, which map by position: 0 Left, 1 Right, 2 Front.
    /// </summary>
    public enum Sides
    {
        Left, Right, Front
    }

    public delegate void EventHandlerStr(string id);

    [Header("Moves")]
    public MoveSetup move1;
    public MoveSetup move2;
    public MoveSetup move3;

    [Header("States")]
    public bool guard;
    /// <summary>
    /// Set by Dodge and cleared by DisableDodge after dodgeTime. While any flag is set ApplyMove
    /// skips movement, and a blow aimed at the matching side misses.
    /// </summary>
    public bool dodgeLeft;
    public bool dodgeRight;
    public bool dodgeFront;

    [Header("Inputs")]
    public float v;
    public float h;

    [Header("Cam Vectors")]
    public Vector3 forward;
    public Vector3 right;

    [Header("Direction Vectors")]
    public Vector3 targetDirection;
    public Vector3 moveDirection;

    [Header("Setup")]
    public float movementSpeed = 2.5f;
    public float rotationSpeed = 10f;
    public float dodgeTime = 0.65f;
    /// <summary>
    /// life, energy, damage and rechargeSpeed are overwritten from the selected item in Start,
    /// while dodgeTime has card levels added to its value.
    /// </summary>
    public int life = 100;
    public int energy = 1000;
    public int damage = 10;
    public float range = 2f;
    /// <summary>
    /// Energy added every 0.1 s by Recharge, so 1 gives 10 per second.
    /// </summary>
    public int rechargeSpeed = 1;
    /// <summary>
    /// Seconds the CPU waits between attack attempts.
    /// </summary>
    public float attackSpeed = 3f;

    private CharacterController controller;
    private Transform cameraTransform;
    private FxManager fx;
    
    private int currentLifeR = 100;
    /// <summary>
    /// Makes the end-of-combat notice fire only once, even if life is set to zero again.
    /// </summary>
    private bool notifyEnd;

    public int  currentLife
    {
        get { return currentLifeR; }
        // Clamps to 0..life: with life 100, setting -15 stores 0 and setting 130 stores 100.
        set
        {
            if(value < 0)
                currentLifeR = 0;
            else if(value > life)
                currentLifeR = life;
            else
                currentLifeR = value;

            if(currentLifeR == 0 && !notifyEnd)
            {
                notifyEnd = true;
                RoundManager.NotifyEndCombat();
            }
        }
    }

    private int currentEnergyR = 1000;

    public int  currentEnergy
    {
        get { return currentEnergyR; }
        // Same 0..energy clamp as currentLife, but with no notification.
        set
        {
            if(value < 0)
                currentEnergyR = 0;
            else if(value > energy)
                currentEnergyR = energy;
            else
                currentEnergyR = value;
        }
    }

    /// <summary>
    /// Each is raised with an animator trigger id: a move name, DodgeLeft/Front/Right, or
    /// PunchedFront/Left/Right/KnockOut.
    /// </summary>
    public event EventHandlerStr OnPunch;
    public event EventHandlerStr OnDodge;
    public event EventHandlerStr OnPunched;

    public void NotifyPunch(string id)
    {
        if(OnPunch != null)
            OnPunch(id);
    }

    public void NotifyDodge(string id)
    {
        if(OnDodge != null)
            OnDodge(id);
    }

    public void NotifyPunched(string id)
    {
        if(OnPunched != null)
            OnPunched(id);
    }

    private void Awake() 
    {
        SkinSetter.OnSkinSelected += SetShadowTarget;
    }

    private void OnDisable() 
    {
        SkinSetter.OnSkinSelected -= SetShadowTarget;    
    }

    private void SetShadowTarget(Transform tr, bool _isCpu)
    {
        // Both boxers receive every skin selection. The flag decides which boxer's projector
        // follows the transform, and a boxer without a projector ignores it.
        if(dto && _isCpu == isCPU)
        {
            dto.target = tr;
            dto.gameObject.SetActive(true);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        notifyEnd = false;

        // Stats are set first because InitLifes clamps to the new life and energy maximums.
        BaseStatsSetter(isCPU ? GuiManager.currentCPU : GuiManager.GetSelectedBoxer());
        SetSkin();
        InitLifes();
        InitRecharge();

        controller = GetComponent<CharacterController>();
        cameraTransform = Camera.main.transform;

        // Finds the opponent by object name: the player looks for BoxerCPU, and the CPU looks for
        // Boxer.
        enemy = !isCPU ? GameObject.Find("BoxerCPU").transform.GetComponent<BoxerController>() 
        : GameObject.Find("Boxer").transform.GetComponent<BoxerController>();

        if(isCPU)
        {
            StartCoroutine(AttackLoopCPU());
        }

        fx = GetComponent<FxManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // No input or movement while the round is stopped or this boxer is down.
        if(RoundManager.stop) return;
        if(currentLife <= 0) return;
        GetInputs();
        GetCamVectors();
        CalculateDirectionVectors();
        ApplyMove();
        LookAtTheEnemy();
    }

    public void InitLifes()
    {
        // Only the player's carried life decides whether either boxer is first filled to full.
        // Each side then restores its own carried life if it is above zero, and energy is refilled
        // in every case.
        if(RoundManager.currentPlayerLife == 0)
        {
            currentLife = life;
        }

        if(RoundManager.currentPlayerLife > 0 && !isCPU)
        {
            currentLife = RoundManager.currentPlayerLife;
        }
        else if(RoundManager.currentCPULife > 0 && isCPU)
        {
            currentLife = RoundManager.currentCPULife;
        }

        currentEnergy = energy;
    }

    private void GetInputs()
    {
        if(!isCPU)
            PlayerInputs();
        else
            CPUInputs();
    }

    private void PlayerInputs()
    {
        // The three h tests are exclusive, so each E press starts exactly one dodge: left for
        // negative h, front for zero, right for positive.
        v = ControlFreak2.CF2Input.GetAxisRaw("Vertical");
        h = ControlFreak2.CF2Input.GetAxisRaw("Horizontal");

        if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.E) && h < 0)
            Dodge("DodgeLeft");

        if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.E) && h == 0)
            Dodge("DodgeFront");

        if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.E) && h > 0)
            Dodge("DodgeRight");

        if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.Z))
            DoAttack(move1);

        if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.X))
            DoAttack(move2);

        if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.C))
            DoAttack(move3);

        guard = ControlFreak2.CF2Input.GetKey(KeyCode.Q);
    }

    private void CPUInputs()
    {
        // The CPU walks forward until it is within range, then stops; h is never set here.
        if(Vector3.Distance(transform.position, enemy.transform.position) > range)
        {
            v = 1;
        }
        else
        {
            v = 0;
        }
    }

    private void SetSkin()
    {
        var ss = GetComponent<SkinSetter>();
        // The skin comes from the same item as the stats. AnimController is added after the skin
        // is applied, and its Start then searches the children for an Animator.
        ss.skin = isCPU ? GuiManager.currentCPU.skin : GuiManager.GetSelectedBoxer().skin;
        ss.SetSkin();
        gameObject.AddComponent<AnimController>();
    }

    private void BaseStatsSetter(ItemInfo item)
    {
        // CPU life is the item's life plus 100 plus 5 per rank: item life 100 at rank 4 gives 100
        // + 100 + 40 / 2 = 220.
        life = isCPU ? item.life + 100 + (GuiManager.rank * 10 / 2) : item.life;
        energy = item.energy;
        damage = item.damage;
        rechargeSpeed = item.rechargeSpeed;
        move1 = new MoveSetup(item.move1);
        move2 = new MoveSetup(item.move2);
        move3 = new MoveSetup(item.move3);

        // Each of the first three cards adds 2 damage per level to its move. The fourth extends
        // dodgeTime by 0.2 s per level, so level 3 turns 0.65 into 1.25; cards needs at least four
        // entries.
        move1.damageBonus += item.cards[0].level * 2;
        move2.damageBonus += item.cards[1].level * 2;
        move3.damageBonus += item.cards[2].level * 2;
        dodgeTime += item.cards[3].level * 0.2f;
    }

    private IEnumerator AttackLoopCPU()
    {
        while(currentLife > 0)
        {
            yield return new WaitForSeconds(attackSpeed);
            MoveSetup move = null;
            
            // The integer Random.Range excludes its upper bound, so roll is 1, 2 or 3.
            int roll = Random.Range(1, 4);

            switch(roll)
            {
                case 1: move = move1; break;
                case 2: move = move2; break;
                case 3: move = move3; break;
            }

            // A roll is made every interval, but the CPU swings only when it is in range and the
            // round is running.
            if(Vector3.Distance(transform.position, enemy.transform.position) <= range)
            {
                if(!RoundManager.stop)
                {
                    DoAttack(move);
                }
            }
        }

        yield return new WaitForEndOfFrame();
    }

    public void InitRecharge()
    {
        StartCoroutine(Recharge());
    }

    private IEnumerator Recharge()
    {
        // Energy regenerates only while the boxer is alive and not guarding, and the setter caps
        // it at energy.
        while(currentLife > 0)
        {
            if(currentEnergy < energy && !guard)
                currentEnergy += rechargeSpeed;
            
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForEndOfFrame();
    }

    private void DoAttack(MoveSetup move)
    {
        // An attack is refused while guarding, without enough energy for the move, or when either
        // boxer is down. Only the player sees the no-stamina message, and only when energy was the
        // cause.
        if(guard || currentEnergy < move.energyCost || currentLife <= 0 || enemy.currentLife <= 0)
        {
            if(currentEnergy < move.energyCost && !isCPU)
                NoStaminaMsg.Show();
            return;
        }

        currentEnergy -= move.energyCost;
        // The bonus and the move are stored for CheckHit and SetFx, which run later when OnClimax
        // reaches CheckHit.
        currentBonus = move.damageBonus;
        NotifyPunch(move.moveId.ToString());
        lastMove = move;
    }

    private void GetCamVectors()
    {
        //cam vectors
        forward = cameraTransform.TransformDirection(Vector3.forward);
        forward.y = 0;
        forward = forward.normalized;
        // (z, 0, -x) is forward turned 90 degrees clockwise about the up axis: forward (0,0,1)
        // gives right (1,0,0).
        right = new Vector3(forward.z, 0, -forward.x);
    }

    private void CalculateDirectionVectors()
    {
        //direction vectors
        targetDirection = h * right + (isCPU ? v * -1 : v) * forward;
        moveDirection = targetDirection.normalized;
        moveDirection *= movementSpeed;
    }

    private void ApplyMove()
    {
        // No movement while any dodge flag is set.
        if(dodgeFront || dodgeLeft || dodgeRight) return;

        controller.Move(moveDirection * Time.deltaTime);
    }

    MoveSetup lastMove;

    private int currentBonus;

    private void LookAtTheEnemy()
    {
        // Rotation eases toward the enemy. At rotationSpeed 10 and 60 fps, each frame covers about
        // a sixth of the remaining angle.
        Quaternion targetRotation = Quaternion.LookRotation(enemy.transform.position - transform.position, transform.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed);
    }

    public void Punched(Sides side)
    {
        // Hit calls DoDamage before this, so the reaction depends on life after the blow. A blow
        // that empties life plays KnockOut and the die sound.
        if(currentLife > 0)
        {
            switch(side)
            {
                case Sides.Front: NotifyPunched("PunchedFront"); break;
                case Sides.Left: NotifyPunched("PunchedLeft"); break;
                case Sides.Right: NotifyPunched("PunchedRight"); break;
            }
            sound.PlayClip(sound.hurt);
        }
        else
        {
            NotifyPunched("KnockOut");
            sound.PlayClip(sound.die);
        }
        ShakeGO.DoShake();
    }

    private void DisableDodge()
    {
        dodgeLeft = false;
        dodgeRight = false;
        dodgeFront = false;
    }

    private void Dodge(string id)
    {
        NotifyDodge(id);
        switch(id)
        {
            case "DodgeLeft": dodgeLeft = true; break;
            case "DodgeFront": dodgeFront = true; break;
            case "DodgeRight": dodgeRight = true; break;
        }

        // DisableDodge is called by name after dodgeTime seconds and clears all three flags.
        Invoke("DisableDodge", dodgeTime);
    }

    /// <summary>
    /// Runs on the attacker when OnClimax arrives. Out of range plays the miss sound, and a dodge
    /// toward the struck side avoids the blow silently. Against a guard the damage is 5 percent
    /// rounded to nearest, so (10 + 8) * 0.05 = 0.9 becomes 1; otherwise full damage applies, with
    /// a reaction and effects.
    /// </summary>
    public void CheckHit(Sides side = Sides.Front)
    {
        if(Vector3.Distance(transform.position, enemy.transform.position) > range)
        {
            sound.PlayClip(sound.miss);
            return;
        }

        if((side == Sides.Left && enemy.dodgeLeft) || (side == Sides.Right && enemy.dodgeRight) || (side == Sides.Front && enemy.dodgeFront))
        {
            return;
        }

        if(enemy.guard)
        {
            sound.PlayClip(sound.block);
            enemy.DoDamage(System.Convert.ToInt32((damage + currentBonus) * 0.05f));
            return;
        }
        
        Hit(side);
        sound.PlayClip(sound.hit);
    }

    private void Hit(Sides side = Sides.Front)
    {
        enemy.DoDamage(damage + currentBonus);
        enemy.Punched(side);
        SetFx(side);
    }

    private void SetFx(Sides side = Sides.Front)
    {   
        int moveId = 1;

        // Right is tested first, so HookRight gives prefab 1, names with Left give 2 and Combo
        // names give 3.
        if(lastMove.moveId.ToString().Contains("Right"))
            moveId = 1;
        else if(lastMove.moveId.ToString().Contains("Left"))
            moveId = 2;
        else if(lastMove.moveId.ToString().Contains("Combo"))
            moveId = 3;

        fx.InstanceFx(side, moveId);
    }

    public void DoDamage(int dmg)
    {
        // Goes through the clamped setter, so overkill stops at 0 and the end-of-combat notice
        // still fires only once.
        currentLife -= dmg;
    }


    /// <summary>
    /// Per-move settings edited in the inspector. The copy constructor lets BaseStatsSetter add
    /// card bonuses to a separate instance.
    /// </summary>
    [System.Serializable]
    public class MoveSetup
    {
        public MoveIds moveId;
        /// <summary>
        /// Range only limits the inspector slider; card bonuses added in code can take damageBonus
        /// past 30.
        /// </summary>
        [Range(5f, 30f)]
        public int damageBonus = 5;
        [Range(10f, 500f)]
        public int energyCost = 100;

        public MoveSetup(MoveSetup move)
        {
            moveId = move.moveId;
            damageBonus = move.damageBonus;
            energyCost = move.energyCost;
        }
    }
}
