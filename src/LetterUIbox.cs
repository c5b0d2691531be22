/*
 * Steps through story pages made of image objects. Each StoryGoOn call shows the next image on the
 * current page, and once the page is used up, ChangePage hides it and switches to the next. Pages
 * are the arrays page0 to page14, picked by numpage in a switch. numimg counts images already
 * shown on the current page. OnEnable hides everything in imgsALL and shows the first image of
 * page0. An empty page ends the story through MainScriptUI's StoryOff.
 */
using UnityEngine;

public class LetterUIbox : MonoBehaviour
{
    public GameObject[] imgsALL;

    public GameObject[] page0;//письмо1
    public GameObject[] page1;
    public GameObject[] page2;

    public GameObject[] page3;//письмо2
    public GameObject[] page4;
    public GameObject[] page5;

    public GameObject[] page6;//письмо3
    public GameObject[] page7;
    public GameObject[] page8;

    public GameObject[] page9;//письмо4
    public GameObject[] page10;
    public GameObject[] page11;
    public GameObject[] page12;
    public GameObject[] page13;


    public GameObject[] page14;//письмо5



    public GameObject[] temppage;
    public int numpage;
    public int numimg;
    private void Start()
    {
    }
    public void OnEnable()
    {
        // imgsALL should hold every page image, since ChangePage only hides the page it leaves.
        foreach (GameObject img in imgsALL)
        {
            img.SetActive(false);
        }
        numpage = 0;
        numimg = 0;
        temppage = page0;
        if (temppage.Length != 0)
        {
            temppage[numimg].SetActive(true);
            numimg++;
        }
    }


    public void StoryGoOn()
    {
        if (temppage.Length != 0)
        {
            // Images accumulate on screen. With a 3-image page, the next two calls show images 2
            // and 3 while image 1 stays visible, and the call after that changes page.
            if (temppage.Length > numimg)
            {
                temppage[numimg].SetActive(true);
                numimg++;
            }
            else
            {
                // All images of this page are shown, so this call moves to the next page.
                ChangePage();
            }
        }
        else
        {
            StopStoryClose();
        }
        
    }


    public void ChangePage()
    {
        // The old page is hidden before numpage advances, so only one page is visible at a time.
        foreach (GameObject img in temppage)
        {
            img.SetActive(false);
        }
        numpage++;
        switch (numpage)
        {
            case 1:
                temppage = page1;
                break;
            case 2:
                temppage = page2;
                break;
            case 3:
                temppage = page3;
                break;
            case 4:
                temppage = page4;
                break;
            case 5:
                temppage = page5;
                break;
            case 6:
                temppage = page6;
                break;
            case 7:
                temppage = page7;
                break;
            case 8:
                temppage = page8;
                break;
            case 9:
                temppage = page9;
                break;
            case 10:
                temppage = page10;
                break;
            case 11:
                temppage = page11;
                break;
            case 12:
                temppage = page12;
                break;
            case 13:
                temppage = page13;
                break;
            case 14:
                temppage = page14;
                break;
            case 15:
                StopStoryClose();
                break;
        }
        // A page with no images ends the story instead of indexing element 0.
        if (temppage.Length != 0)
        {
            numimg = 0;
            temppage[numimg].SetActive(true);
            numimg++;
        }
        else
        {
            StopStoryClose();
        }
    }

    public void StopStoryClose()
    {
        MainScriptUI.mainInst.StoryOff();
    }
}
