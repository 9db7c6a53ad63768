/*
 * On Start, fetches ZCamera and ZZoneMover from the assigned transforms, calls their Initialize,
 * and one second later raises OnPlayerBlinded. Separately, whenever OnPreRunInitializationStarted
 * is raised, StartRun raises OnRunStarted, which ZEgressTooltip uses to clear its text.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZInitializer : MonoBehaviour
{
    [SerializeField] private Transform cameraT;
    [SerializeField] private Transform zoneMoverT;

    private ZCamera camera;
    private ZZoneMover zoneMover;

    void OnEnable()
    {
        ZEventHolder.OnPreRunInitializationStarted += StartRun;
    }
    void OnDisable()
    {
        ZEventHolder.OnPreRunInitializationStarted -= StartRun;
    }

    void Start()
    {
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
        // SelfInitialization must come first because PreGameInitialization calls into the
        // components it fetches.
        SelfInitialization();

        PreGameInitialization();

        PreRunInitialization();

        yield return new WaitForSeconds(1);

        ZEventHolder.OnPlayerBlinded?.Invoke();
    }

    void SelfInitialization()
    {
        camera = cameraT.GetComponent<ZCamera>();
        zoneMover = zoneMoverT.GetComponent<ZZoneMover>();
    }

    void PreGameInitialization()
    {
        camera.Initialize();
        zoneMover.Initialize();
    }

    void PreRunInitialization()
    {
    }

    public void StartRun()
    {
        ZEventHolder.OnRunStarted?.Invoke();
    }
}
