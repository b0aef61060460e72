/*
 * Runs a 5x5 tile board. PlaceMatrix.Start copies the first 25 children into the static transforms
 * array row by row and marks the middle column (slots 2, 7, 12, 17, 22) as explosive by child
 * name. Each tile's Click2 polls every 0.1 s; while the left button is held over the tile, it
 * destroys itself, plus its four neighbours if it is explosive. Drop then moves entries of
 * transforms down to fill the gap. Names are 1-based slot numbers, so the slot is the name minus
 * 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class BraekArrayItem:MonoBehaviour{
	public bool isExplove;
	public int type;
}

public class Click2 : MonoBehaviour {
	bool isMouseIn;
	bool isUpDestroied;
	bool isDownDestroied;
	bool isLeftDestroied;
	bool isRightDestroied;
	void Start () {
		isMouseIn=false;
		isUpDestroied=true;
		isDownDestroied=true;
		isLeftDestroied=false;
		isRightDestroied=false;
		InvokeRepeating("GetDataCircle",0f,.1f);
	}
	void OnMouseEnter() {
		isMouseIn=true;
	}

	void OnMouseExit() {
		isMouseIn=false;
	}

	void GetDataCircle(){
		if(Input.GetKey(KeyCode.Mouse0)&&isMouseIn){
			// Destroy only takes effect at the end of the frame, so obj.name can still be read by
			// the calls that follow it.
			if(PlaceMatrix.isExplosive[this.gameObject.name]){
				MoveToBattle();
				Destroy(this.gameObject);
				DestroyAround(this.gameObject);
				Rearrange(this.gameObject);
			}else{
				MoveToBattle();
				Destroy(this.gameObject);
				Rearrange2(this.gameObject);
			}
		}
	}

	void MoveToBattle(){

	}

	void DestroyAround(GameObject obj){//炸弹摧毁
		// Neighbours are slot ±5 (the row above or below) and slot ±1 (left or right); for
		// example, name 13 (slot 12) removes slots 17, 7, 11 and 13.
		if(int.Parse(obj.name)+5-1<25&&PlaceMatrix.transforms[int.Parse(obj.name)+5-1]!=null){
			Destroy(PlaceMatrix.transforms[int.Parse(obj.name)+5-1].gameObject);
		}
		if(int.Parse(obj.name)-5-1>=0&&PlaceMatrix.transforms[int.Parse(obj.name)-5-1]!=null){
			Destroy(PlaceMatrix.transforms[int.Parse(obj.name)-5-1].gameObject);
		}
		if(int.Parse(obj.name)-1-1>=0&&PlaceMatrix.transforms[int.Parse(obj.name)-1-1]!=null){ //从0开始排的 非0标记
			Destroy(PlaceMatrix.transforms[int.Parse(obj.name)-1-1].gameObject);
		}
		if(int.Parse(obj.name)+1-1>=0&&PlaceMatrix.transforms[int.Parse(obj.name)+1-1]!=null){
			Destroy(PlaceMatrix.transforms[int.Parse(obj.name)+1-1].gameObject);
		}
	}

	void Rearrange(GameObject obj){//第五行消掉比较特殊  第五行的炸弹 也比较特殊
		if(int.Parse(obj.name)-1>=20&&int.Parse(obj.name)-1<=24){
			RearrangeLine5(obj);
		}
		if(int.Parse(obj.name)-1>=15&&int.Parse(obj.name)-1<=19){
			RearrangeLine4(obj);
		}
		if(int.Parse(obj.name)-1>=10&&int.Parse(obj.name)-1<=14){
			RearrangeLine3(obj);
		}
		if(int.Parse(obj.name)-1>=5&&int.Parse(obj.name)-1<=9){
			RearrangeLine2(obj);
		}
		if(int.Parse(obj.name)-1>=0&&int.Parse(obj.name)-1<=4){
			RearrangeLine1(obj);
		}
	}

	void RearrangeLine5(GameObject obj){

	}

	void RearrangeLine4(GameObject obj){


		//炸弹下掉
		if(!isUpDestroied && !isDownDestroied){
			Drop(obj,0,1,0);
		}
		if(!isUpDestroied && isDownDestroied){
			Drop(obj,0,0,-1);
			Drop(obj,0,1,0);
		}
		if(!isUpDestroied && isDownDestroied){
		}
		if(isUpDestroied && isDownDestroied){

		}
		if(isLeftDestroied && isRightDestroied){//左右都被消除的话  炸弹单独下掉  其他上面砖块掉  
			Drop(obj,-1,1,0);
			Drop(obj,1,1,0);
		}
	}

	void RearrangeLine3(GameObject obj){
		// With the up and down flags as Start sets them, the tile two rows up drops to the row
		// below. For name 13, slot 22 goes to 7, and then slots 16, 21, 18 and 23 go to 11, 16, 13
		// and 18.
		if(isUpDestroied && isDownDestroied){
			Drop(obj,0,2,-1);
		}

		Drop(obj,-1,1,0);
		Drop(obj,-1,2,1);
		Drop(obj,1,1,0);
		Drop(obj,1,2,1);
	}

	void RearrangeLine2(GameObject obj){
		// countLine2 is static and counts calls. The first call uses the pattern under 1 and the
		// second the pattern under 2; later calls drop nothing but still increment it.
		if(PlaceMatrix.countLine2==1){
			if(isUpDestroied && isDownDestroied){
				Drop(obj,0,2,-1);
				Drop(obj,0,3,0);
			}

			Drop(obj,-1,1,0);
			Drop(obj,-1,2,1);
			Drop(obj,-1,3,2);
			Drop(obj,1,1,0);
			Drop(obj,1,2,1);
			Drop(obj,1,3,2);
		}

		if(PlaceMatrix.countLine2==2){
				Drop(obj,-1,1,0);
			Drop(obj,-1,2,1);
			Drop(obj,1,1,0);
			Drop(obj,1,2,1);
		}

		PlaceMatrix.countLine2 ++;
	}

	void RearrangeLine1(GameObject obj){
		// Unlike Line2, this counter rises before the drops and only inside a matched branch, so
		// from the third call on nothing happens and it stays at 3.
		if(PlaceMatrix.countLine1==1){
			PlaceMatrix.countLine1 ++;
			Drop(obj,0,2,0);
			Drop(obj,0,3,1);
			Drop(obj,0,4,2);
			
			Drop(obj,-1,1,0);
			Drop(obj,-1,2,1);
			Drop(obj,-1,3,2);
			Drop(obj,-1,4,3);
			Drop(obj,1,1,0);
			Drop(obj,1,2,1);
			Drop(obj,1,3,2);
			Drop(obj,1,4,3);
		}else if(PlaceMatrix.countLine1==2){
			PlaceMatrix.countLine1 ++;
			Drop(obj,0,2,0);
			
			Drop(obj,-1,1,0);
			Drop(obj,-1,2,1);
			Drop(obj,-1,3,2);

			Drop(obj,1,1,0);
			Drop(obj,1,2,1);
			Drop(obj,1,3,2);
		}
	}

	void Rearrange2(GameObject obj){
		if(int.Parse(obj.name)-1>=20&&int.Parse(obj.name)-1<=24){
			Rearrange2Line5(obj);
		}
		if(int.Parse(obj.name)-1>=15&&int.Parse(obj.name)-1<=19){
			Rearrange2Line4(obj);
		}
		if(int.Parse(obj.name)-1>=10&&int.Parse(obj.name)-1<=14){
			Rearrange2Line3(obj);
		}
		if(int.Parse(obj.name)-1>=5&&int.Parse(obj.name)-1<=9){
			Rearrange2Line2(obj);
		}
		if(int.Parse(obj.name)-1>=0&&int.Parse(obj.name)-1<=4){
			Rearrange2Line1(obj);
		}
	}

	void Rearrange2Line5(GameObject obj){

	}

	void Rearrange2Line4(GameObject obj){
		Drop(obj,0,1,0);
	}

	void Rearrange2Line3(GameObject obj){
		Drop(obj,0,1,0);
		Drop(obj,0,2,1);
	}

	/// <summary>
	/// Shifts the column above down by one row: for name 8 (slot 7), slots 12, 17 and 22 move to 7,
	/// 12 and 17.
	/// </summary>
	void Rearrange2Line2(GameObject obj){
		Drop(obj,0,1,0);
		Drop(obj,0,2,1);
		Drop(obj,0,3,2);
	}

	void Rearrange2Line1(GameObject obj){
		Drop(obj,0,1,0);
		Drop(obj,0,2,1);
		Drop(obj,0,3,2);
		Drop(obj,0,4,3);
	}

	/// <summary>
	/// Moves the tile at slot name-1+right+upLayer*5 to slot name-1+right+downLayer*5, clears the
	/// source and renames the tile to its new 1-based number. For example, name 12 with (-1,1,0)
	/// moves slot 15 to slot 10 and names it 11. Nothing moves when the source slot is empty.
	/// </summary>
	void Drop(GameObject obj, int right ,int upLayer, int downLayer){
		if(right>4||right<-4){//会跨行数不能掉落
			return ;
		}
		if(PlaceMatrix.transforms[int.Parse(obj.name)+right+upLayer*5-1]!=null){
			PlaceMatrix.transforms[int.Parse(obj.name)+right+downLayer*5-1]=PlaceMatrix.transforms[int.Parse(obj.name)+right+upLayer*5-1];
			PlaceMatrix.transforms[int.Parse(obj.name)+right+upLayer*5-1]=null;
			PlaceMatrix.transforms[int.Parse(obj.name)+right+downLayer*5-1].name=""+(int.Parse(obj.name)+right+downLayer*5);
		}
		
	
	}
}



/// <summary>
/// Start must run before any Click2 polls, since it creates the static array and dictionary. It
/// needs at least 25 children with distinct names, because Add throws on a duplicate key.
/// </summary>
public class PlaceMatrix : MonoBehaviour {
	public static Transform[] transforms;
	public static Dictionary<string,bool> isExplosive;
    public static int countLine1=1;
    public static int countLine2=1;
    // Use this for initialization
    void Start () {
		transforms=new Transform[25];
		isExplosive=new Dictionary<string,bool>();
		for(int i=0;i<5;i++){
			for(int j=0;j<5;j++){
				Transform trans=transform.GetChild(i*5+j);
				transforms[i*5+j]=trans;
				if(i*5+j==2||i*5+j==7||i*5+j==12||i*5+j==17||i*5+j==22){
					isExplosive.Add(trans.name,true);
				}else{
					isExplosive.Add(trans.name,false);
				}
			}
		}
	}
}
