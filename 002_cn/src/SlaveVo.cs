/// <summary>
/// Slave record where used is the only required constructor argument; the rest default to empty
/// name, 0 gain, level 1, 0 worth.
/// </summary>
public class SlaveVo : Manager<SlaveVo>
{
	public string name = string.Empty;
	public int gain;
	public int lv = 1;
	public int worth;
	public int used;
	
	public SlaveVo(){}
	public SlaveVo(int _used, string _name = "", int _gain = 0, int _lv = 1,int _worth = 0){
		name = _name;
		gain = _gain;
		lv = _lv;
		worth = _worth;
		used = _used;
	}
}
