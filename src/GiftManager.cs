/*
 * Runs a tabbed gift panel whose tabs are GiftContent entries set in the inspector. On enable it
 * calls the time data's networkCheck, resets every tab to unselected, updates each red-dot tip and
 * opens the first tab with a tip, falling back to index 4. It also listens for GiftTips events
 * that refresh the tips of listed gift ids. Static helpers let other code switch a GiftButtonGroup
 * between its four states and grant a pay package's items. setTabAndPostion is the entry used when
 * another screen opens this panel at a chosen tab and scroll position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

//单项数据存储
[System.Serializable]
public class GiftContent
{
    //按下的按钮
    public GameObject selectButton;
    //没按下的按钮
    public GameObject unselectButton;
    //物品名称
    public string name;
    
    //页面内容
    public GameObject content;
    //滑动区域的Content
    public RectTransform scrollContent;
    
    //红点提示
    public GameObject tips;
    
    /// <summary>
    /// Chooses which receivable check showTips makes for this tab.
    /// </summary>
    public GiftId giftId;
}
public class GiftManager : MonoBehaviour
{
    public GiftContent[] giftContents;

    public Text title; //底部的物品名称

    /// <summary>
    /// -1 means no tab has been shown yet; the value is kept when the panel is disabled and enabled
    /// again.
    /// </summary>
    int curSelect = -1;

    /// <summary>
    /// Tab opened when no tab has a tip, so giftContents needs more than 4 entries.
    /// </summary>
    int defaultSelectIndex = 4;

    void Start()
    {

    }
    
    void initPanel()
    {
       DataRead.getInstance().getOtherDataManager().timeData.networkCheck(null, null);
       int defaultIndex =  defaultSelectIndex;
       for(int i = 0; i < giftContents.Length; i++)
       {
          var giftContent = giftContents[i];
          giftContent.content.SetActive(false);
          giftContent.unselectButton.SetActive(true);
          giftContent.selectButton.SetActive(false);
          bool isShow = showTips(giftContent.tips,giftContent.giftId);
         
        // Keeps the first tab that has a tip, e.g. tips on tabs 2 and 5 open tab 2; with no tips,
        // tab 4 opens.
        if(isShow && defaultIndex == defaultSelectIndex)
          defaultIndex = i;
           
       }
      
       this.selectGiftContent(defaultIndex);
    }
    
    bool showTips(GameObject tips,GiftId giftId)
    {
        // Sets the tip visible when the gift has something to receive and returns that flag; an id
        // without a case returns false and leaves the tip untouched.
        bool show = false;
        switch (giftId)
        {
           //首冲
            case GiftId.FirstRecharge:
            if(FirstRechargeGift.hasCanReceive()) 
            {
                 tips.SetActive(true);
                 show =  true;
            }
            else
            {
                 tips.SetActive(false);
                 show =false;
            }
              return show;

              
              //登录
            case GiftId.Login:
            if(LoginGift.hasCanReceive())
            {
                 tips.SetActive(true);
                 show = true;
            }
            else
            {
                tips.SetActive(false);
                show = false;
            }
              return show;
                
            //月卡
            case GiftId.MonthCard:
            if (MonthCard.hasCanReceive()) //可以领取
            {
                tips.SetActive(true);
                show = true;
            }
            else
            {
                tips.SetActive(false);
                show = false;
            }

                return show;
                
                //新手礼包
            case GiftId.NewPlayer:
            if (NewPlayerGift.hasCanReceive()) //可以领取
            {
                tips.SetActive(true);
                show = true;
            }
            else
            {
                tips.SetActive(false);
                show = false;
            }
                return show;

                //累计充值
            case GiftId.TotalRecharge:
            if (TotalRecharge.hasCanReceive()) //可以领取
            {
                tips.SetActive(true);
                show = true;
            }
            else
            {
                tips.SetActive(false);
                show = false;
            }
                return show;

            default:
                return false;
        }
    }

    void OnEnable()
    {
        this.initPanel();
        GiftTips._checkGiftTipsHanlder += checkGiftTipsHanlder;
       
    }

    void OnDisable()
    {
        GiftTips._checkGiftTipsHanlder -= checkGiftTipsHanlder;
    }
    
    public void selectGiftContent(int index)
    {
        // The old tab is hidden before the new one is shown, so index may equal curSelect.
        if(curSelect != -1)
        {
            var giftContent = this.giftContents[curSelect];
            giftContent.content.SetActive(false);
            giftContent.unselectButton.SetActive(true);
            giftContent.selectButton.SetActive(false);
        }
        var giftContentNew = this.giftContents[index];
        giftContentNew.content.SetActive(true);
        giftContentNew.unselectButton.SetActive(false);
        giftContentNew.selectButton.SetActive(true);
        this.title.text = giftContentNew.name;
        curSelect = index;
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
    }
    public void close()
    {
        MenuManager.OnSettings(false);
        Destroy(this.gameObject);
    }

    //免费的，付费的，明天可领的，领取状态，都可以用这个表示
    public static void setGiftButtonGroup(GiftButtonGroup group, 
        GiftStatus status )
    {
        // Each status shows its own object and hides the rest; specialButton is optional and
        // skipped when null, and any other status leaves the group unchanged.
        if (status == GiftStatus.CantReceive) //未解锁
        {
            group.cantReceive.SetActive(true);
            group.canReceive.SetActive(false);
            group.hasReceive.SetActive(false);
            if(group.specialButton != null)
                group.specialButton.SetActive(false);
        
        }
        else if (status == GiftStatus.CanReceive) //可以领取
        {
            group.cantReceive.SetActive(false);
            group.canReceive.SetActive(true);
            group.hasReceive.SetActive(false);
            if(group.specialButton != null)
                group.specialButton.SetActive(false);
            
        }
        else if (status == GiftStatus.HasReveice) //已经领取
        {
            group.cantReceive.SetActive(false);
            group.canReceive.SetActive(false);
            group.hasReceive.SetActive(true);
            if(group.specialButton != null)
                group.specialButton.SetActive(false);
           
        }
       else if (status == GiftStatus.SpecialButton) //特殊按钮 VIP 解锁
        {
            group.cantReceive.SetActive(false);
            group.canReceive.SetActive(false);
            group.hasReceive.SetActive(false);
            if(group.specialButton != null)
                group.specialButton.SetActive(true);
        }
    }

    public static void receiveGift(GiftId id,int index)
    {
        // Fetches the pay package list for the GiftId's numeric value and index, then adds every
        // item in it to the player's resources.
        var payPackage = DataRead.getInstance().getPayPackageDataManager().getPayPackageList((int)id,index);
        foreach(var data in payPackage)
        {
             DataRead.getInstance().AddResource (data.itemType,data.itemId,data.num);
        }
        AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
    }
    
    /// <summary>
    /// 购买额外的礼包，钻石不足，跳转到这个接口
    /// </summary>
    public void gotoBuy()
    {
        // This panel is hidden while the store is open; the callback handed to MenuManager.OnStore
        // shows it again.
        this.gameObject.SetActive(false);
        MenuManager.OnStore(true,true, () =>
        {
            this.gameObject.SetActive(true);
        });
        AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);

    }
    
    public void checkGiftTipsHanlder(List<GiftId> giftId)
    {
        foreach(var data in this.giftContents)
        {
           foreach(var d in giftId)
           {
              if(data.giftId == d)
              {
                 // Tips are refreshed only for tabs whose gift id is in the list; a duplicate id
                 // just refreshes the same tip again.
                 showTips(data.tips,data.giftId);
              }
           }
        }
    }
    
    public void setTabAndPostion(int index,int y) {
        this.selectGiftContent(index);
        var giftContentNew = this.giftContents[curSelect];
        // Only tabs 3 and 4 take the y position, keeping x; e.g. (4, -220) opens tab 4 with its
        // scroll content at y -220.
        if(index == 4 || index == 3){
        giftContentNew.scrollContent.anchoredPosition = new Vector2(giftContentNew.scrollContent.anchoredPosition.x,y);
        }
    }
}
