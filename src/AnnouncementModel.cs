/*
 * Plain data holder: four fields behind get/set properties with no checks. The DiscountDic setter
 * stores the given dictionary reference, so the caller and this model share one dictionary.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;


public class AnnouncementModel{

	private int open ;
	private int endTime ;
	private string imgUrl ;
	private Dictionary<int,int> discountDic ;


	public  int Open { 
		get
		{
			return open;
		}
		set
		{
		open = value;
		}
	}
	
	public  int EndTime { 
		get
		{
			return endTime;
		}
		set
		{
		endTime = value;
		}
	}
	
	public  string ImgUrl { 
		get
		{
			return imgUrl;
		}
		set
		{
		imgUrl = value;
		}
	}
	
	public  Dictionary<int,int> DiscountDic { 
		get
		{
			return discountDic;
		}
		set
		{
		discountDic = value;
		}
	}
}
