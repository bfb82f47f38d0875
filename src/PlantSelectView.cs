/*
 * Two-step picker for creating a flower: step 0 cycles pot types and step 1 flower types with the
 * left and right buttons, showing a rotating 3D preview for the current step. Preview entities are
 * built on first display and afterwards only re-set, shown or hidden. OK sends the chosen pot and
 * flower type to PlantModel.CreatePlant and closes, and closing resets the step, both selections
 * and the previews.
 */
using UnityEngine;
using Com.Game;
using System.Collections.Generic;
using Com.Data;
using Com.Core;
using DORVOZA.Common;

public class PlantSelectView : BaseView<PlantSelectView>
{
    public override string prefabName { get { return "PlantSelectView"; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override bool isFullUI { get { return true; } }
    public override bool isNeedShowBg { get { return true; } }

    private GameObject cameraFlower;
    private Transform startView;
    private Transform PotSelect;
    private Transform FlowerSelect;
    private Transform plantBg;
    private Button btnNext;
    private Button btnLast;
    private Button btnOK;
    private Button btnLeft;
    private Button btnRight;
    private Button btnClose;

    private EntityPot plant;
    private EntityFlower flower;
    private int currentStep = 0;
    private byte currentPotType = 1;
    private byte currentFlowerType = 1;
    /// <summary>
    /// Pot types run from 1 to this count, read from the TPot table once when the view object is
    /// constructed.
    /// </summary>
    private byte totalPotType = (byte)TPot.GetPotCount();
    private byte totalFlowerType = (byte)3;
    private List<Transform> listStep = new List<Transform>();

    protected override void Init()
    {
        cameraFlower = FindTransform("camera_plant_1").gameObject;
        startView = FindTransform("StartView");
        PotSelect = FindTransform("Pot");
        FlowerSelect = FindTransform("Flower");
        plantBg = FindTransform("PlantBg");

        btnNext = FindComponent<Button>("BtnNext");
        btnLast = FindComponent<Button>("BtnLast");
        btnOK = FindComponent<Button>("BtnOK");
        btnLeft = FindComponent<Button>("BtnLeft");
        btnRight = FindComponent<Button>("BtnRight");

        btnClose = FindComponent<Button>("BtnClose");

        plantBg.gameObject.AddComponent<PlantBg>();

        // Two steps, found as children Step1 and Step2 of StartView; the list index equals
        // currentStep.
        for (int i = 0; i < 2; i++)
        {
            listStep.Add(startView.FindChild("Step" + (i + 1)));
        }

        btnNext.onClick = ClickBtnNext;
        // Both arrow buttons share one handler, which tells them apart by the clicked object.
        btnLast.onClick = ClickBtnNext;
        btnOK.onClick = ClickBtnOK;
        btnLeft.onClick = ClickBtnLeft;
        btnRight.onClick = ClickBtnRight;
        btnClose.onClick = ClickBtnClose;

		EventDispatcher.AddEventListener<bool>(GameEvent.Hide_Fx_View, SetCameraFlower);
	}

	protected override void HanderAfterOpenView(){
		base.HanderAfterOpenView ();
		cameraFlower.SetActive(true);
		UpdateStep();
	}

	public override void Destory() {
		base.Destory ();
		listStep.Clear();
		EventDispatcher.RemoveEventListener<bool>(GameEvent.Hide_Fx_View, SetCameraFlower);
	}

    public void SetModelCamera(bool isActive)
    {
        cameraFlower.SetActive(isActive);
    }

    /// <summary>
    /// Next shows on step 0 and Back plus OK on step 1, so the buttons only move the step between 0
    /// and 1.
    /// </summary>
    private void UpdateStep()
    {
        btnNext.SetActive(currentStep != 1);
        btnLast.SetActive(currentStep == 1);
        btnOK.SetActive(currentStep == 1);

        for (int i = 0; i < listStep.Count; i++)
        {
            listStep[i].gameObject.SetActive(currentStep == i);
        }
        UpdateSelect();
    }

    /// <summary>
    /// Wraps a 1-based selection by one full turn: with total 3, a value of 0 after a decrement
    /// becomes 3 and 4 after an increment becomes 1. It corrects only one step past either end,
    /// which holds because each arrow click changes the value by 1 and is normalized right after.
    /// </summary>
    private byte CheckTypeCount(byte count,byte total)
    {
        if (count < 1)
            count += total;

        if (count > total)
            count -= total;

        return count;
    }

    /// <summary>
    /// isForce comes from the arrow buttons and reloads the model with the new type; a step change
    /// only re-shows an existing model. The other step's model is hidden so just one preview is
    /// visible.
    /// </summary>
    private void UpdateSelect(bool isForce=false)
    {
        currentPotType = CheckTypeCount(currentPotType, totalPotType);
        currentFlowerType = CheckTypeCount(currentFlowerType, totalFlowerType);
        if (currentStep == 0)
        {            
            if (plant != null)
            {
                if (isForce) 
                    plant.SetPlant(currentPotType);
                else
                    plant.SetModeVisible(true);
            }
            else
            {
                plant = new EntityPot(PotSelect);
                plant.SetPlant(currentPotType);
            }
            if (flower != null)
                flower.SetModeVisible(false);
        }
        else
        {
            if (flower != null)
            {
                if (isForce)
                {
                    flower.SetFlower(currentFlowerType,0,false);
	                }
                else
                    flower.SetModeVisible(true);
            }
            else
            {
                flower = new EntityFlower(FlowerSelect);
                flower.SetFlower(currentFlowerType,0,false);
            }
            if (plant != null)
                plant.SetModeVisible(false);
        }
    }

    /// <summary>
    /// Rotates whichever preview is visible about its Y axis by speed per call; nothing happens
    /// before any preview exists.
    /// </summary>
    public void UpdatePlant(float speed)
    {
        if (plant == null && flower == null)
            return;
        if (plant != null && plant.isModeVisible)
            plant.Transform.Rotate(new Vector3(0, speed, 0));

        if (flower != null && flower.isModeVisible)
            flower.Transform.Rotate(new Vector3(0, speed, 0));
    }

    /// <summary>
    /// Entering a team hides the preview camera; leaving shows it again only while this view is on
    /// top.
    /// </summary>
    private void SetCameraFlower(bool isInTeam){
		if (isInTeam)
		{
			if (cameraFlower == null)
				return;
			cameraFlower.gameObject.SetActive(!isInTeam);
		}
		else
		{
			if (ViewManager.IsTopView(this))
			{
				if (cameraFlower == null)
					return;
				cameraFlower.gameObject.SetActive(!isInTeam);
			}
		}
	}

    private void ClickBtnNext(GameObject go)
    {
        if (go == btnNext.gameObject)
        {
            currentStep++;
        }
        else if (go == btnLast.gameObject)
        {
            currentStep--;
        }
        UpdateStep();
    }

    private void ClickBtnOK(GameObject go)
    {
		// Sends the current selection, already wrapped into range; ClickBtnClose(null) then
		// removes the previews and resets the picker.
		Singleton<PlantModel> .Instance.CreatePlant(currentPotType,currentFlowerType);

        ClickBtnClose(null);
    }

    private void ClickBtnLeft(GameObject go)
    {
        if (currentStep == 0)
            currentPotType--;
       	else if (currentStep == 1)
            currentFlowerType--;
        else
            Debug.LogError("Display Wrong in PlantView");
        UpdateSelect(true);
    }

    private void ClickBtnRight(GameObject go)
    {
        if (currentStep == 0)
            currentPotType++;
       	else if (currentStep == 1)
            currentFlowerType++;
        else
            Debug.LogError("Display Wrong in PlantView");
        UpdateSelect(true);
    }

    /// <summary>
    /// Restores step 0 and type 1 for both choices and removes both preview entities, so the next
    /// open rebuilds them in UpdateSelect.
    /// </summary>
    private void ClearView()
    {
        currentStep = 0;
        currentPotType = 1;
        currentFlowerType = 1;

        if (plant != null)
        {
            plant.LeaveWorld();
            plant = null;
        }

        if (flower != null)
        {
            flower.LeaveWorld();
            flower = null;
        }
    }

    private void ClickBtnClose(GameObject go)
    {		
		ClearView();
        CloseView();
    }
}
