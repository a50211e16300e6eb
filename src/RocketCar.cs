/*
 * An AI traffic car in the rocket game. Init places it in one of four lanes near Manager.PosY.
 * Each LateUpdate it scrolls by its speed relative to the manager's, runs its type's steering
 * (Red, Blue or Pink) and checks for a collision with the player car. A Truck hit ends the game;
 * other hits send both cars drifting, and a drifting car speeds up, slides sideways and explodes
 * on touching a wall or another AI car. RecycleSelf scores the car, removes it from its path and
 * returns it to the pool.
 */
using UnityEngine;

public class RocketCar : MonoBehaviour
{
	public RocketManager Manager;
	public E_CarType Type;
	public bool IsActive;
	/// <summary>
	/// Set when a drift runs and cleared only by Init, so after drifting the car skips its type
	/// steering for the rest of its run.
	/// </summary>
	public bool HasDrifting;
	[System.NonSerialized]
	public int pathNum;
	public int Height;
	public int Width;
	public float Speed;
	private Vector3 curPos = Vector3.zero;
	private Vector3 defPos = new Vector3(0,1000,0);
	private Vector3 dir;
	
	private float PlayerX;
	/// <summary>
	/// Sideways distance moved by Red and Blue; 0 means the move has not started, and Init resets
	/// it.
	/// </summary>
	private float distance;
	private bool isMoveRight;
	private float pinkTime;
	private int pinkDirection;
	
	public bool isDrifting;
	public bool isRight;
	public float DriftTime;
	void Start()
	{
		curPos = transform.localPosition;
		Manager = gameObject.GetFirstComponentUpward<RocketManager>();
	}
	
	void Update()
	{
	}
	
	//坐标
	void MoveBySpeed()
	{
		curPos = transform.localPosition;		
		// A Speed above Manager.Speed moves the car up the screen and a lower one moves it down.
		// For example, Speed 400 against 500 drops it 100 units per second.
		curPos.y += Time.deltaTime*(Speed - Manager.Speed);
		transform.localPosition = curPos;
	}
	
	
	
	//更新坐标
	//处理相对游戏角色几种固定类型的行为
	void LateUpdate()
	{
		if(IsActive)
		{
			if(isDrifting)
			{
				HasDrifting = true;
				// Lerp clamps its factor to 1, and deltaTime*100 reaches 1 at frame times of 0.01
				// s and above, so Speed goes almost straight to 800.
				Speed = Mathf.Lerp(Speed, 800, Time.deltaTime * 100);
				// Slides 100 units per second: toward +x when isRight is false, toward -x when it
				// is true.
				if(!isRight){
					curPos.x = transform.localPosition.x + Time.deltaTime * 100;
				}else{
					curPos.x = transform.localPosition.x - Time.deltaTime * 100;
				}
				if(!Manager.JudgeCarWall(transform.position, Height, Width))
				{
					transform.localPosition = curPos;
				}
				else
				{
					Manager.StartExpolde(transform.localPosition);
					RecycleSelf();
				}
				// A drifting car that overlaps another AI car explodes as well.
				if(Manager.JudgeAI(this))
				{
					Manager.StartExpolde(transform.localPosition);
					RecycleSelf();
				}
				
				DriftTime -= Time.deltaTime;
				// After the 0.5 s drift, the car keeps Speed 400 and its rotation is reset.
				if(DriftTime < 0)
				{
					Speed = 400;
					transform.localRotation = Quaternion.identity;
					isDrifting = false;
				}
			}
			MoveBySpeed();
			
			TypeHandle();
			
			// Recycled once it falls more than 100 units below the player or gets more than 800
			// above.
			if(Manager.Car.transform.localPosition.y > transform.localPosition.y + 100 || transform.localPosition.y > Manager.Car.transform.localPosition.y + 800)
			{
				RecycleSelf();
			}
			
			if(JudgePlayer(Manager.Car.transform.localPosition))
			{
				if(Type == E_CarType.Truck)
				{
					Manager.GameOver();
				}
				else
				{
					// This car drifts away from the player: with the player on its right, it gets
					// isRight true and moves toward -x.
					if(Manager.Car.transform.localPosition.x > transform.localPosition.x){
						Manager.rocketPlayer.StartDrifting(false);
						StartDrifting(true);
					}else{
						Manager.rocketPlayer.StartDrifting(true);
						StartDrifting(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Order matters here: the score uses the current y before the pool parks the car at y 1000.
	/// </summary>
	public void RecycleSelf()
	{
		
		Manager.AddScore(transform.localPosition.y,Type);
		
		Manager.roadCondition.RemoveCar(pathNum, this);
		
		Manager.GameCarCache[(int)Type].Return(this.gameObject);
	}
	
	/// <summary>
	/// A box test with half-widths Width and Height around this car; the bounds are inclusive.
	/// </summary>
	private bool JudgePlayer(Vector3 pos)
	{
		//横坐标
		if(pos.x <= transform.localPosition.x + Width &&
			pos.x >= transform.localPosition.x - Width)
		{
			//纵坐标
			if(pos.y <= transform.localPosition.y + Height &&
				pos.y >= transform.localPosition.y - Height)
			{
				return true;
			}
		}
		return false;
	}
	
	
	//初始化
	public void Init(float posX)
	{
		float pathX = 0;
		switch(pathNum)
		{
			case 0:
			pathX = -5.25f;
			break;
			case 1:
			pathX = -1.75f;
			break;
			case 2:
			pathX = 1.75f;
			break;
			case 3:
			pathX = 5.25f;
			break;
		}
		
		//记录主角此时的宽度,仅限红色和蓝色
		PlayerX = Manager.Car.transform.localPosition.x;
		distance = 0;
		pinkDirection = Random.Range(0,2);
		HasDrifting = false;
		transform.localPosition = new Vector3(pathX*12+posX,Manager.PosY+Random.Range(-100, 100), 0);
	}
	//类型
	void TypeHandle()
	{
		if(HasDrifting){
			return;
		}
		switch(Type)
		{
			case E_CarType.Red:
				Red();
				break;
			case E_CarType.Blue:
				Blue();
				break;
			case E_CarType.Pink:
				Pink();
				break;
		}
	}
	
	//追击型
	private void Red()
	{
		// Acts only while the car is less than 300 units above the player. It starts once the
		// player has moved at least 4 from the x recorded at Init and is more than 10 away
		// sideways. It then slides toward the player's side at 100 per second until distance
		// passes 40, skipping frames that hit a wall or an AI car.
		if(transform.localPosition.y - Manager.Car.transform.localPosition.y<300)
		{			
			if(distance<= 40 && 
				Mathf.Abs(Manager.Car.transform.localPosition.x - PlayerX)>=4 )
			{
				//记录主角的偏移方向，AI不能大于内测路的宽度，不然会出bug
				if(Mathf.Abs(Manager.Car.transform.localPosition.x - curPos.x)>10 && distance == 0)
				{
					if(Manager.Car.transform.localPosition.x - transform.localPosition.x > 0)
					{
						isMoveRight = true;
					}else{
						isMoveRight = false;
					}
					
					distance = 1;
				}
				
				if(distance>0)
				{
					curPos = transform.localPosition;
					if(isMoveRight)
					{
						curPos.x+=Time.deltaTime*100;
					}else{
						curPos.x-=Time.deltaTime*100;
					}
					distance +=Time.deltaTime*100;
					
					if(!Manager.JudgeCarWall(transform.position, Height, Width) && !Manager.JudgeAI(this)){
						transform.localPosition = curPos;
					}
				}
			}
		}
	}
	
	//猛跳型
	private void Blue()
	{
		// Starts when the player is within 40 sideways and moves toward the player's side.
		// distance starts at 1 and the move stops at 50, which takes about 0.49 s.
		if(transform.localPosition.y - Manager.Car.transform.localPosition.y<300)
		{			
			if(Mathf.Abs(Manager.Car.transform.localPosition.x - curPos.x)<40 && 
				distance == 0)
				{
					if(Manager.Car.transform.localPosition.x - transform.localPosition.x > 0)
					{
						isMoveRight = true;
					}else{
						isMoveRight = false;
					}
					distance = 1;
				}
				
				if(distance>0 && distance <50)
				{
					curPos = transform.localPosition;
					if(isMoveRight)
					{
						curPos.x+=Time.deltaTime*100;
					}else{
						curPos.x-=Time.deltaTime*100;
					}
					distance +=Time.deltaTime*100;
					
					if(!Manager.JudgeCarWall(transform.position, Height, Width) && !Manager.JudgeAI(this)){
						transform.localPosition = curPos;
					}
				}
		}
	}
	
	
	//飞舞型
	private void Pink()
	{
		if(transform.localPosition.y - Manager.Car.transform.localPosition.y<300)
		{			
			pinkTime+=Time.deltaTime;
			// Flips direction every 0.5 s, starting from the random pinkDirection picked in Init.
			if(pinkTime>0.5f)
			{
				pinkTime = 0;
				pinkDirection^=1;
			}
			curPos = transform.localPosition;
			if(pinkDirection == 0)
			{
				curPos.x+=Time.deltaTime*100;
			}else{
				curPos.x-=Time.deltaTime*100;
			}
			
			// Wall and AI checks use the car's current transform position, not the proposed
			// curPos.
			if(!Manager.JudgeCarWall(transform.position, Height, Width) && !Manager.JudgeAI(this)){
				transform.localPosition = curPos;
			}
		}
	}
	
	//漂移碰撞
	public void StartDrifting(bool isRight)
	{
		// A drift that is already running is not restarted or turned around.
		if(!isDrifting)
		{
			isDrifting = true;
			this.isRight = isRight;
			DriftTime = 0.5f;
		}
	}
}
