/*
 * Fetches a paged top-player list as XML and shows it in an NGUI grid. Awake calls Load, which
 * clears the grid and starts GetScores for page _stt_load. The coroutine parses each child of the
 * document's last node into _dir, keyed from 0, and sets state_load. Update then calls LoadList,
 * which builds one row per entry, empties _dir, clears the flag and repositions the grid. LoadMore
 * moves one page forward or back within _total and fetches again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

[System.Serializable]
public class cls_hight_score : MonoBehaviour {
	
	public GameObject _go_root_grid, _go_item;
	/// <summary>
	/// Every field is kept as the raw text read from the XML.
	/// </summary>
	public struct TopPlayerData
	{
		public string _id,_name,_score,_email,_mark,_pos;
	}
	public Dictionary<int,TopPlayerData> _dir = new Dictionary<int, TopPlayerData>();
	/// <summary>
	/// Page number, starting at 1, appended to the request URL.
	/// </summary>
	public int _stt_load = 1;
	public string _str_total;
	public int _total = 1;
	
	private bool state_load;
	private GameObject _go_loading;
	
	IEnumerator GetScores(string _url)
	{

		if(string.IsNullOrEmpty(_str_total)) _str_total = "1";

		// The request runs only while the page number does not exceed the count held in
		// _str_total; otherwise the coroutine ends without fetching.
		if(_stt_load <= int.Parse(_str_total))
		{
			cls_bg_box_ctrl _cls_bg_box = FindObjectOfType<cls_bg_box_ctrl>();
			WWW hs_get = new WWW(_url);
			yield return hs_get;
			
			if (hs_get.error != null)
			{
				_cls_bg_box._go_loading.GetComponent<UILabel>().text = "Internet connection problems! Please check again!";
				_cls_bg_box._go_btn_reload.transform.localScale = Vector3.one;

			}else
			{
				_go_loading.GetComponent<UILabel>().text = string.Empty;
				_cls_bg_box._go_btn_reload.transform.localScale = Vector3.zero;
				
				_str_total = hs_get.text;


					// Takes the text between the first pair of quotes after "count=", so
					// count="65" gives "65".
					_str_total = hs_get.text.Substring(hs_get.text.IndexOf("count=")).Split('"')[1];
					XmlDocument _doc = new XmlDocument();
					// A null resolver stops the parser from loading external resources named in
					// the response.
					_doc.XmlResolver = null;
					_doc.LoadXml(hs_get.text);
					TopPlayerData _data = new TopPlayerData();
					// Each child node is one player, whose first six child nodes are read in the
					// order id, name, score, email, mark, pos.
					XmlNodeList _list = _doc.LastChild.ChildNodes;
					for (int i = 0; i < _list.Count; i++) {
						XmlNode dataNode = _list[i];
						_data._id = dataNode.ChildNodes[0].InnerText;
						_data._name = dataNode.ChildNodes[1].InnerText;
						_data._score = dataNode.ChildNodes[2].InnerText;
						_data._email = dataNode.ChildNodes[3].InnerText;
						_data._mark = dataNode.ChildNodes[4].InnerText;
						_data._pos = dataNode.ChildNodes[5].InnerText;
						_dir.Add(i,_data);
					}
					
					// Hands the parsed data to Update, so the rows are built on the main loop.
					state_load = true;
			}
		}
	}
	
	void Awake ()
	{
		_go_loading = GameObject.Find("loading");
		Load();
	}
	
	void LoadMore(bool _next = true)
	{
		if(!string.IsNullOrEmpty(_str_total))
		{
			// Pages hold 30 entries: a count of 65 gives (65 + 29) / 30 = 3 pages; 60 gives 2.
			_total = (int.Parse(_str_total) + 29) / 30;
		}
		
		// The page stays within 1 to _total; at either end the same page is fetched again.
		if(_next && _stt_load < _total)
		{
			_stt_load++;
		}
		if(!_next && _stt_load > 1)
		{
			_stt_load--;
		}
		
		if (_go_root_grid.transform.childCount > 0)
		{
			for (int i = 0; i < _go_root_grid.transform.childCount; i++){
				if(_go_root_grid.transform.GetChild(i).gameObject)
					Destroy(_go_root_grid.transform.GetChild(i).gameObject);
			}
		}
		StartCoroutine(GetScores(cls_public.urlTopPlayer + _stt_load));
	}
	
	void Load ()
	{
		if (_go_root_grid.transform.childCount > 0)
		{
			for (int i = 0; i < _go_root_grid.transform.childCount; i++){
				if(_go_root_grid.transform.GetChild(i).gameObject)
					Destroy(_go_root_grid.transform.GetChild(i).gameObject);
			}
		}
		StartCoroutine(GetScores(cls_public.urlTopPlayer + _stt_load));
	}
	
	void LoadList ()
	{
		for (int i = 0; i < _dir.Count; i++) {
			FindObjectOfType<cls_sound_manager_ctrl>().Play_Sound(Sound.swap);
			GameObject _go = NGUITools.AddChild(_go_root_grid, _go_item);
			// Rank is the entry's position plus 30 per earlier page: row 0 on page 3 is 61. Labels
			// are used in the order rank, name, score.
			_go.name = "item" + (i+1 + ((_stt_load-1)*30));
			
			if (_stt_load == 1) {
				_go.GetComponentsInChildren<UILabel>()[0].text = (i+1).ToString();
			}else {
				_go.GetComponentsInChildren<UILabel>()[0].text = (i+1 + ((_stt_load-1)*30)).ToString();
			}

			_go.GetComponentsInChildren<UILabel>()[2].text = _dir[i]._score; 
			_go.GetComponentsInChildren<UILabel>()[1].text = _dir[i]._name;
			
		}
		_dir.Clear();
		state_load = false;
		
		_go_root_grid.GetComponent<UIGrid>().Reposition();
		
		// Turns on the spring animation, adding the component the first time it is needed.
		if(GetComponent<SpringPanel>())
		{
			GetComponent<SpringPanel>().enabled = true;
		}else{
			gameObject.AddComponent<SpringPanel>();
		}
	}
	
	void Update ()
	{
		if (state_load){
			LoadList();
		}
	}
	
}
