/*
 * Drives the scene's sun, moon, ambient light, water shading and ambient sound through a day made
 * of game rounds. UpdateLightingValues first turns each time of day's weight into a round count,
 * then builds per-round lighting targets, time-of-day labels and colors, and the other methods
 * index those arrays. SetTimeOfDay and CheckUpdateLighting start the LerpToTime coroutine, which
 * each frame blends from the live lighting read back by RetrieveFromGame toward the current
 * round's target. Every write goes through ApplyToGame, which mixes in the weather manager's rain
 * lighting before ApplyRaw pushes values to lights, RenderSettings, shader globals and the sound
 * engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FullInspector;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Start registers this object as FTKHub's time-of-day instance. ApplyToGame, ApplyRaw's
/// indoor-diorama branch and LerpToTime reach it back through that hub reference.
/// </summary>
public class TimeOfDayProperties : BaseBehavior
{
    /// <summary>
    /// Member order matters. CalculateLightingEachRound steps forward by adding 1 to the enum value
    /// and compares with &lt;= MidDay, so the members must stay in day order with Night last.
    /// </summary>
    public enum TimeOfDay
    {
        Dawn,
        Morning,
        MidDay,
        Evening,
        Dusk,
        Night
    }

    /// <summary>
    /// One complete lighting snapshot. Lerp and CopyFrom write into the receiver and return it, so
    /// one instance can be refilled every frame, as LerpToTime does with newSunValue.
    /// </summary>
    [Serializable]
    public class LightingValues
    {
        public Color LightColor;
        public float Intensity;
        public float m_MoonIntensity;
        public float m_RealMoonIntensity;
        public float m_TownLightIntensity;
        public Vector3 Rotation;
        public Color SkyColor;
        public Color EquatorColor;
        public Color GroundColor;
        public float AmbientIntensity;

        public Color WaterReflectionColor;
        public float WaterShininess;

        public float DaySoundAmount;

        /// <summary>
        /// Overwrites every field with the blend of _from and _to at _alpha. Each field reads its
        /// inputs before writing, so the receiver may also be one of the arguments.
        /// </summary>
        public LightingValues Lerp(LightingValues _from, LightingValues _to, float _alpha)
        {
            LightColor = Color.Lerp(_from.LightColor, _to.LightColor, _alpha);
            Intensity = Mathf.Lerp(_from.Intensity, _to.Intensity, _alpha);
            m_MoonIntensity = Mathf.Lerp(_from.m_MoonIntensity, _to.m_MoonIntensity, _alpha);
            m_RealMoonIntensity = Mathf.Lerp(_from.m_RealMoonIntensity, _to.m_RealMoonIntensity, _alpha);
            m_TownLightIntensity = Mathf.Lerp(_from.m_TownLightIntensity, _to.m_TownLightIntensity, _alpha);

            // Rotation is blended as quaternions so the sun takes the shorter arc. A plain lerp of
            // Euler angles from 350 to 10 degrees would swing back through 180 instead of passing
            // 0.
            var fromRotation = Quaternion.Euler(_from.Rotation);
            var toRotation = Quaternion.Euler(_to.Rotation);
            var lerpRotation = Quaternion.Slerp(fromRotation, toRotation, _alpha);
            Rotation = lerpRotation.eulerAngles;

            SkyColor = Color.Lerp(_from.SkyColor, _to.SkyColor, _alpha);
            GroundColor = Color.Lerp(_from.GroundColor, _to.GroundColor, _alpha);
            EquatorColor = Color.Lerp(_from.EquatorColor, _to.EquatorColor, _alpha);
            AmbientIntensity = Mathf.Lerp(_from.AmbientIntensity, _to.AmbientIntensity, _alpha);

            WaterReflectionColor = Color.Lerp(_from.WaterReflectionColor, _to.WaterReflectionColor, _alpha);
            WaterShininess = Mathf.Lerp(_from.WaterShininess, _to.WaterShininess, _alpha);

            DaySoundAmount = Mathf.Lerp(_from.DaySoundAmount, _to.DaySoundAmount, _alpha);

            return this;
        }

        /// <summary>
        /// Field-by-field copy that returns this. CalculateLightingEachRound uses it to carry one
        /// round's result forward as the next round's starting point.
        /// </summary>
        public LightingValues CopyFrom(LightingValues _src)
        {
            LightColor = _src.LightColor;
            Intensity = _src.Intensity;
            m_MoonIntensity = _src.m_MoonIntensity;
            m_RealMoonIntensity = _src.m_RealMoonIntensity;
            m_TownLightIntensity = _src.m_TownLightIntensity;
            Rotation = _src.Rotation;
            SkyColor = _src.SkyColor;
            GroundColor = _src.GroundColor;
            EquatorColor = _src.EquatorColor;
            AmbientIntensity = _src.AmbientIntensity;

            WaterReflectionColor = _src.WaterReflectionColor;
            WaterShininess = _src.WaterShininess;

            DaySoundAmount = _src.DaySoundAmount;

            return this;
        }

        /// <summary>
        /// Reads the current scene state back into this instance: light settings from the three
        /// lights, ambient settings from RenderSettings, and the water, town-light and sound values
        /// cached on _prop. LerpToTime uses the result as the start of each blend.
        /// </summary>
        public void RetrieveFromGame(TimeOfDayProperties _prop)
        {
            LightColor = _prop.m_Sun.color;
            Intensity = _prop.m_Sun.intensity;
            m_MoonIntensity = _prop.m_MoonLight.intensity;
            m_RealMoonIntensity = _prop.m_RealMoonLight.intensity;
            m_TownLightIntensity = _prop.m_TownLightIntensity;
            Rotation = _prop.m_Sun.transform.rotation.eulerAngles;

            SkyColor = RenderSettings.ambientSkyColor;
            GroundColor = RenderSettings.ambientGroundColor;
            EquatorColor = RenderSettings.ambientEquatorColor;
            AmbientIntensity = RenderSettings.ambientIntensity;

            WaterReflectionColor = _prop.m_WaterReflectionColor;
            WaterShininess = _prop.m_WaterShininess;

            DaySoundAmount = _prop.DaySoundAmount;
        }

        /// <summary>
        /// Pushes values with no weather blending. The diorama block comes after the lights are
        /// enabled by intensity and after the outdoor ambient is written, so an active indoor
        /// diorama overrides both.
        /// </summary>
        public void ApplyRaw(TimeOfDayProperties _prop)
        {
            _prop.m_Sun.color = LightColor;
            _prop.m_Sun.intensity = Intensity;
            _prop.m_MoonLight.intensity = m_MoonIntensity;
            _prop.m_RealMoonLight.intensity = m_RealMoonIntensity;
            _prop.m_Sun.transform.rotation = Quaternion.Euler(Rotation);

            // Trilight mode is what makes the sky, equator and ground colors written next take
            // effect.
            RenderSettings.ambientMode = AmbientMode.Trilight;
            RenderSettings.ambientSkyColor = SkyColor;
            RenderSettings.ambientGroundColor = GroundColor;
            RenderSettings.ambientEquatorColor = EquatorColor;
            RenderSettings.ambientIntensity = AmbientIntensity;

            _prop.m_WaterReflectionColor = WaterReflectionColor;
            _prop.m_WaterShininess = WaterShininess;

            Shader.SetGlobalColor("_ReflectColor", _prop.m_WaterReflectionColor);
            Shader.SetGlobalFloat("_Shininess", _prop.m_WaterShininess);

            // A light is switched off outright when its intensity is zero or below. For example,
            // Intensity 0 disables the sun component.
            _prop.m_Sun.enabled = Intensity > 0;
            _prop.m_MoonLight.enabled = m_MoonIntensity > 0;
            _prop.m_RealMoonLight.enabled = m_RealMoonIntensity > 0;
            _prop.m_TownLightIntensity = m_TownLightIntensity;
            // The town manager is only called in play mode, but the value is still stored on _prop
            // either way.
            if (Application.isPlaying)
                GameLogic.Instance.m_TownManager.SetTownLight(m_TownLightIntensity);

            if (FTKHub.Instance.m_ActiveDiorama && FTKHub.Instance.m_ActiveDiorama.gameObject.activeSelf)
            {
                DioramaIndoor dio = FTKHub.Instance.m_ActiveDiorama.GetComponent<DioramaIndoor>();
                if (dio)
                {
                    FTKHub.Instance.m_TimeOfDayProperties.m_Sun.enabled = false;
                    FTKHub.Instance.m_TimeOfDayProperties.m_MoonLight.enabled = false;
                    FTKHub.Instance.m_TimeOfDayProperties.m_RealMoonLight.enabled = false;
                    RenderSettings.ambientSkyColor = dio.m_SkyColor;
                    RenderSettings.ambientGroundColor = dio.m_GroundColor;
                    RenderSettings.ambientEquatorColor = dio.m_EquatorColor;
                    RenderSettings.ambientIntensity = dio.m_AmbientIntensity;
                }
            }

            _prop.DaySoundAmount = DaySoundAmount;
            // Day and evening ambience are complementary against 100. DaySoundAmount 70 sets the
            // day volume to 70 and the evening volume to 30.
            AkSoundEngine.SetRTPCValue("AMB_DAY_VOLUME", DaySoundAmount);
            AkSoundEngine.SetRTPCValue("AMB_EVENING_VOLUME", 100f - DaySoundAmount);
            // While the weather is changing, the rain ambience follows the weather transition
            // alpha times 100, so alpha 0.4 gives 40.
            if (GameLogic.Instance.m_WeatherManager.m_IsInTransition)
            {
                AkSoundEngine.SetRTPCValue("Amb_Rain_Volume", GameLogic.Instance.m_WeatherManager.m_TransitionAlpha * 100f);
            }
        }

        /// <summary>
        /// Chooses which rain lighting to blend toward. Chaos weather takes precedence, then the
        /// hub's current time of day picks the nighttime set for Night and the daytime set
        /// otherwise. That check reads the hub's label, not _prop's.
        /// </summary>
        public void ApplyToGame(TimeOfDayProperties _prop)
        {
            WeatherManager weatherMan = GameLogic.Instance.m_WeatherManager;
            LightingValues rainLights = weatherMan.m_DaytimeRainLighting;
            if (weatherMan.m_CurrentGlobalWeather == WeatherManager.GlobalWeatherType.Chaos)
                rainLights = weatherMan.m_ChaosRainLighting;
            else if (FTKHub.Instance.m_TimeOfDayProperties.m_CurrentTOD == TimeOfDay.Night)
                rainLights = weatherMan.m_NighttimeRainLighting;

            // Blending into a fresh instance leaves this one unchanged. At transition alpha 0 the
            // result equals these values, and at 1 it equals the rain set.
            LightingValues applyLights = new LightingValues();
            applyLights.Lerp(this, rainLights, weatherMan.m_TransitionAlpha);
            // The sun direction is kept from the time-of-day values, so rain never changes the
            // sun's angle.
            applyLights.Rotation = Rotation;

            applyLights.ApplyRaw(_prop);
        }
    }

    /// <summary>
    /// TimeAmount is a relative weight. FitToRounds overwrites RoundSpan with the number of rounds
    /// derived from that weight.
    /// </summary>
    [Serializable]
    public class LightingDuration
    {
        public float TimeAmount;
        public int RoundSpan;
    }

    [Serializable]
    public class TODLightingValue
    {
        public LightingDuration m_LightingDuration;
        public LightingValues m_LightingValues;
    }

    /// <summary>
    /// CalculateLightingEachRound indexes each time of day it reaches, so a missing key throws
    /// KeyNotFoundException there.
    /// </summary>
    public Dictionary<TimeOfDay, TODLightingValue> m_TODLightingValues;

    public int mm_TransitionCycleValue = 1;
    public Light m_Sun;
    public Light m_RealMoonLight;
    public Light m_MoonLight;
    /// <summary>
    /// Length of a LerpToTime blend in seconds, since the coroutine adds Time.deltaTime each frame.
    /// </summary>
    public float m_Transition;

    /// <summary>
    /// Time of day that round 0 of the per-round tables begins with.
    /// </summary>
    public TimeOfDay m_GameLevelStartTime;
    public TimeOfDay m_CurrentTOD;
    /// <summary>
    /// Round within the day, computed as round count modulo rounds per day. LerpToTime writes it,
    /// and the first-day and rounds-till queries read it.
    /// </summary>
    public int m_TimeIndex;

    [NonSerialized]
    public float m_WaterShininess;
    [NonSerialized]
    public float m_TownLightIntensity;
    /// <summary>
    /// Sun rotation the Night-to-Dawn blend starts from, instead of the rotation held through the
    /// night.
    /// </summary>
    public Vector3 m_PreDuskRotation;

    /// <summary>
    /// Rebuilt by CalculateLightingEachRound with length RoundsPerDay, indexed by round within the
    /// day. It stays null until UpdateLightingValues runs.
    /// </summary>
    [NonSerialized]
    public LightingValues[] m_LightingValuesEachRound;
    [NonSerialized]
    public TimeOfDay[] m_TimeOfDayForRound;
    /// <summary>
    /// Per-round color built from VisualParams' dawn, midday and night colors. It is serialized,
    /// but each rebuild replaces it.
    /// </summary>
    public Color[] m_RoundColor;
    [NonSerialized]
    public Color m_WaterReflectionColor;

    [NonSerialized]
    public float DaySoundAmount;

    /// <summary>
    /// m_InTransition marks a running LerpToTime so only one runs at a time. m_IsRoundUpdated asks
    /// the running coroutine to restart from the current lighting.
    /// </summary>
    private bool m_InTransition;
    private bool m_IsRoundUpdated;

    private void Start()
    {
        FTKHub.Instance.m_TimeOfDayProperties = this;
        // The per-round tables are first built with 10 day rounds. Later calls to
        // UpdateLightingValues can rebuild them with another split.
        UpdateLightingValues(10);
    }

    /// <summary>
    /// Must run before anything that indexes the per-round arrays.
    /// </summary>
    public void UpdateLightingValues(int _dayRoundCount)
    {
        CalculateLightingValues(m_TODLightingValues, _dayRoundCount);
        CalculateLightingEachRound();
    }

    /// <summary>
    /// Splits the dictionary into the Night entry and all the others, then sums each side's
    /// weights, truncating each weight to int. The day side is fitted into _useDayRound rounds, and
    /// the night side into RoundsPerDay minus _useDayRound.
    /// </summary>
    static void CalculateLightingValues(Dictionary<TimeOfDay, TODLightingValue> _values, int _useDayRound)
    {
        int nightRounds = GameFlow.Instance.RoundsPerDay - _useDayRound;
        int totalDaySpan = 0;
        int totalNightSpan = 0;
        var dayValues = new List<TODLightingValue>();
        var nightValues = new List<TODLightingValue>();

        foreach (var key in _values.Keys)
        {
            if (key != TimeOfDay.Night)
            {
                totalDaySpan += (int)_values[key].m_LightingDuration.TimeAmount;
                dayValues.Add(_values[key]);
            }
            else
            {
                totalNightSpan += (int)_values[key].m_LightingDuration.TimeAmount;
                nightValues.Add(_values[key]);
            }
        }

        FitToRounds(dayValues, totalDaySpan, _useDayRound);
        FitToRounds(nightValues, totalNightSpan, nightRounds);
    }

    /// <summary>
    /// Gives each entry round(weight / total * allotment * discount) rounds. If the sum exceeds the
    /// allotment, the discount drops by 0.1 and every entry is redone. Example: three weights of 1
    /// (total 3) fitted into 8 rounds give 2.67 each, which rounds to 3, for a sum of 9 &gt; 8. At
    /// discount 0.9 each gives 2.4, which rounds to 2, for a sum of 6. That fits, and as here the
    /// sum can end below the allotment.
    /// </summary>
    static void FitToRounds(List<TODLightingValue> _lightValues, int _rounds, int _allocRounds)
    {
        int totalSpanAlloc;
        float discount = 1.0f;
        do
        {
            totalSpanAlloc = 0;
            foreach (var lightVal in _lightValues)
            {
                float convRound = ((lightVal.m_LightingDuration.TimeAmount / _rounds) * _allocRounds);
                lightVal.m_LightingDuration.RoundSpan = FTKUtil.RoundToInt(convRound * discount);
                totalSpanAlloc += lightVal.m_LightingDuration.RoundSpan;
            }
            discount -= 0.1f;
        }
        while (totalSpanAlloc > _allocRounds && discount > 0);
        // The loop also ends once the discount reaches zero. A fit that still overflows is only
        // logged, and the last computed spans stay in place.
        if (discount <= 0)
            Debug.LogError("Cannot Fit Round Span");
    }

    int GetTotalRoundSpans()
    {
        int totalSpan = 0;
        foreach (var key in m_TODLightingValues.Keys)
        {
            totalSpan += m_TODLightingValues[key].m_LightingDuration.RoundSpan;
        }
        return totalSpan;
    }

    /// <summary>
    /// Walks RoundsPerDay rounds starting at m_GameLevelStartTime. Each time of day gets RoundSpan
    /// consecutive rounds, and the walk wraps from Night back to Dawn.
    /// </summary>
    void CalculateLightingEachRound()
    {
        m_LightingValuesEachRound = new LightingValues[GameFlow.Instance.RoundsPerDay];
        m_TimeOfDayForRound = new TimeOfDay[GameFlow.Instance.RoundsPerDay];
        m_RoundColor = new Color[GameFlow.Instance.RoundsPerDay];
        var todIdx = m_GameLevelStartTime;
        var roundSpanCounter = 1;
        var currentLightValue = new LightingValues();

        for (var i = 0; i < GameFlow.Instance.RoundsPerDay; ++i)
        {
            // Times of day with zero span are skipped by stepping the enum forward. This step does
            // not wrap past Night.
            for (; m_TODLightingValues[todIdx].m_LightingDuration.RoundSpan == 0;)
            {
                todIdx = (TimeOfDay)((int)todIdx + 1);
            }
            m_LightingValuesEachRound[i] = new LightingValues();
            m_TimeOfDayForRound[i] = todIdx;

            // With alpha 0, the first round's starting point is exactly the preceding time of
            // day's values, where Dawn is preceded by Night.
            if (i == 0)
            {
                var pIndex = 0;
                if (todIdx == TimeOfDay.Dawn)
                    pIndex = (int)TimeOfDay.Night;
                else
                    pIndex = (int)todIdx - 1;
                var alpha = 0f;
                currentLightValue.Lerp(m_TODLightingValues[(TimeOfDay)pIndex].m_LightingValues, m_TODLightingValues[todIdx].m_LightingValues,
                    alpha);
            }
            // Night rounds take the night values unchanged rather than easing toward them.
            if (todIdx == TimeOfDay.Night)
            {
                m_LightingValuesEachRound[i].CopyFrom(m_TODLightingValues[TimeOfDay.Night].m_LightingValues);
                m_RoundColor[i] = VisualParams.Instance.m_NightColor;
            }
            else
            {
                // Alpha is counter divided by span, but each round lerps from the previous round's
                // result, so progress compounds. With span 4, the alphas 0.25, 0.5, 0.75 and 1
                // reach 25%, 62.5%, 90.6% and 100% of the way to the target.
                float alpha = (float)roundSpanCounter / (float)m_TODLightingValues[todIdx].m_LightingDuration.RoundSpan;
                m_LightingValuesEachRound[i].Lerp(currentLightValue, m_TODLightingValues[todIdx].m_LightingValues, alpha);

                // First-pass color: Dawn through MidDay ramp toward the midday color, and later
                // times ramp back toward the dawn color. The pass below replaces these when the
                // day has both night and non-night rounds.
                if (todIdx <= TimeOfDay.MidDay)
                {
                    Color col = Color.Lerp(VisualParams.Instance.m_DawnColor, VisualParams.Instance.m_MidDayColor, alpha);
                    m_RoundColor[i] = col;
                }
                else
                {
                    Color col = Color.Lerp(VisualParams.Instance.m_MidDayColor, VisualParams.Instance.m_DawnColor, alpha);
                    m_RoundColor[i] = col;
                }
            }
            // The finished round becomes the starting point for the next round's lerp.
            currentLightValue.CopyFrom(m_LightingValuesEachRound[i]);
            roundSpanCounter++;
            if (roundSpanCounter > m_TODLightingValues[todIdx].m_LightingDuration.RoundSpan)
            {
                roundSpanCounter = 1;
                if (todIdx == TimeOfDay.Night)
                    todIdx = TimeOfDay.Dawn;
                else
                    todIdx = (TimeOfDay)((int)todIdx + 1);
            }
        }

        // Treating the rounds as a cycle, this finds four points: where day begins after night
        // (nightStart), the first and last MidDay rounds, and the last round before night
        // (nightEnd). When several rounds match, the last one found wins.
        var nightStart = -1;
        var dayStart = -1;
        var dayEnd = -1;
        var nightEnd = -1;

        for (int i = 0; i < m_TimeOfDayForRound.Length; ++i)
        {
            int next = (i + 1) % m_TimeOfDayForRound.Length;
            int prev = ((i - 1) + m_TimeOfDayForRound.Length) % m_TimeOfDayForRound.Length;
            if (m_TimeOfDayForRound[i] != TimeOfDay.Night && m_TimeOfDayForRound[prev] == TimeOfDay.Night)
                nightStart = i;
            if (m_TimeOfDayForRound[i] == TimeOfDay.MidDay && m_TimeOfDayForRound[prev] != TimeOfDay.MidDay)
                dayStart = i;
            if (m_TimeOfDayForRound[i] == TimeOfDay.MidDay && m_TimeOfDayForRound[next] != TimeOfDay.MidDay)
                dayEnd = i;
            if (m_TimeOfDayForRound[i] != TimeOfDay.Night && m_TimeOfDayForRound[next] == TimeOfDay.Night)
                nightEnd = i;
        }

        for (int i = 0; i < m_TimeOfDayForRound.Length; ++i)
        {
            if (m_TimeOfDayForRound[i] == TimeOfDay.Night)
                m_RoundColor[i] = VisualParams.Instance.m_NightColor;
        }

        int roundSpan = m_TimeOfDayForRound.Length;
        // mid is the middle MidDay round, rounded down, so MidDay in rounds 3 to 6 gives 4. Colors
        // then ramp from dawn to midday up to mid and back after it, spanning the whole day rather
        // than each time of day.
        int mid = (dayEnd + dayStart) / 2;
        if (nightStart != -1)
        {
            // Counts rounds from nightStart through mid, circularly. With nightStart 0 and mid 4
            // the range is 5, so round 0 gets alpha 1 - 4/5 = 0.2 and round 4 gets 1, the full
            // midday color.
            int nightRange = (mid + roundSpan - nightStart) % roundSpan + 1;
            for (int i = 0; i < m_TimeOfDayForRound.Length; ++i)
            {
                if ((m_TimeOfDayForRound[i] == TimeOfDay.MidDay && i <= mid)
                    || m_TimeOfDayForRound[i] == TimeOfDay.Dawn
                    || m_TimeOfDayForRound[i] == TimeOfDay.Morning)
                {
                    float alpha = 1f - ((float)((mid + roundSpan - i) % roundSpan) / (float)nightRange);
                    Color col = Color.Lerp(VisualParams.Instance.m_DawnColor, VisualParams.Instance.m_MidDayColor, alpha);
                    m_RoundColor[i] = col;
                }
            }
        }
        if (nightEnd != -1)
        {
            // Counts rounds from mid through nightEnd. With mid 4 and nightEnd 9 the range is 6,
            // so round 5 gets 1/6 and round 9 gets 5/6, and the last day round stops short of the
            // full dawn color.
            int nightRange = (nightEnd + m_TimeOfDayForRound.Length - mid) % m_TimeOfDayForRound.Length + 1;
            for (int i = 0; i < m_TimeOfDayForRound.Length; ++i)
            {
                if ((m_TimeOfDayForRound[i] == TimeOfDay.MidDay && i > mid)
                    || m_TimeOfDayForRound[i] == TimeOfDay.Evening
                    || m_TimeOfDayForRound[i] == TimeOfDay.Dusk)
                {
                    var castedRange = (float)((i + roundSpan - mid) % roundSpan) / (float)nightRange;
                    Color col = Color.Lerp(VisualParams.Instance.m_MidDayColor, VisualParams.Instance.m_DawnColor, castedRange);
                    m_RoundColor[i] = col;
                }
            }
        }
    }

    /// <summary>
    /// Shows the new-day message, applies indoor diorama lighting at once, then either starts a
    /// blend or flags the running one to restart.
    /// </summary>
    public void SetTimeOfDay()
    {
        var currentSunValue = new LightingValues();
        currentSunValue.RetrieveFromGame(this);
        // Compares the label last set by LerpToTime or HardSetTimeOfDay with the label of the
        // round at GameFlow's time index. Only a Night-to-Dawn step leads to the message.
        int idx = GameFlow.Instance.TimeIndex;
        if (m_CurrentTOD == TimeOfDay.Dusk && m_TimeOfDayForRound[idx] == TimeOfDay.Night)
        {
        }
        else if (m_CurrentTOD == TimeOfDay.Night && m_TimeOfDayForRound[idx] == TimeOfDay.Night)
        {
        }
        else if (m_CurrentTOD == TimeOfDay.Night && m_TimeOfDayForRound[idx] == TimeOfDay.Dawn)
        {
            var msg = FTKHub.Localized<Google2u.TextMisc>("STR_newDayBegun");
            FTKUI.Instance.DisplayMessageAlert(new string[] { msg, string.Empty });
        }
                
        if (FTKHub.Instance.m_ActiveDiorama && FTKHub.Instance.m_ActiveDiorama.gameObject.activeSelf)
        {
            FTKHub.Instance.m_TimeOfDayProperties.m_MoonLight.enabled = false;
            if (FTKHub.Instance.m_ActiveDiorama is DioramaIndoor)
            {
                DioramaIndoor dio = (DioramaIndoor)FTKHub.Instance.m_ActiveDiorama;
                FTKHub.Instance.m_TimeOfDayProperties.m_Sun.enabled = false;
                FTKHub.Instance.m_TimeOfDayProperties.m_RealMoonLight.enabled = false;
                RenderSettings.ambientSkyColor = dio.m_SkyColor;
                RenderSettings.ambientGroundColor = dio.m_GroundColor;
                RenderSettings.ambientEquatorColor = dio.m_EquatorColor;
                RenderSettings.ambientIntensity = dio.m_AmbientIntensity;
            }
        }

        // Restarting through the flag keeps a single coroutine. On its next frame, the running one
        // re-reads the live lighting and resets its timer.
        if (m_InTransition)
        {
            m_IsRoundUpdated = true;
        }
        else
        {
            StartCoroutine(LerpToTime());
        }
    }

    /// <summary>
    /// Unlike SetTimeOfDay, this does nothing while a blend is running, so it never restarts one.
    /// </summary>
    public void CheckUpdateLighting()
    {
        if (!m_InTransition)
        {
            StartCoroutine(LerpToTime());
        }
    }

    /// <summary>
    /// Each frame blends from a snapshot of the live lighting toward the current round's target and
    /// applies it with rain blending. It keeps running past m_Transition while the weather manager
    /// is still transitioning, then applies the exact target.
    /// </summary>
    IEnumerator LerpToTime()
    {
        if (GameLogic.Instance.m_DayManager.m_IsTimeLapseMovie)
        {
            FTKHub.Instance.m_TimeOfDayProperties.m_Transition = GameLogic.Instance.m_DayManager.m_TimeLapseRoundTime;
        }
        m_TimeIndex = GameFlow.Instance.m_RoundCount % GameFlow.Instance.RoundsPerDay;
        var currentSunValue = new LightingValues();
        currentSunValue.RetrieveFromGame(this);
        // currentTOD holds the label from the start of the blend or from the last restart, and the
        // special cases compare it with the target round's label. Meanwhile, m_CurrentTOD moves to
        // the target label on the first frame.
        TimeOfDay currentTOD = m_CurrentTOD;
        var newSunValue = new LightingValues();
        float currentTime = 0f;
        m_InTransition = true;
        do
        {
            if (m_IsRoundUpdated)
            {
                currentSunValue.RetrieveFromGame(this);
                currentTOD = m_CurrentTOD;
                currentTime = 0f;
                m_IsRoundUpdated = false;
            }

            // Alpha runs from 0 to 1 over m_Transition seconds and stays at 1 afterwards. For
            // example, 0.5 s into a 2 s transition gives 0.25.
            var alpha = (Mathf.Clamp01(currentTime / m_Transition));
            // The round index is re-read every frame, so a round change during a blend retargets
            // it without resetting the timer.
            m_TimeIndex = GameFlow.Instance.m_RoundCount % GameFlow.Instance.RoundsPerDay;
            newSunValue.Lerp(currentSunValue, m_LightingValuesEachRound[m_TimeIndex], alpha);
            // Going into night, the sun's rotation is held at the snapshot rather than following
            // the night values.
            if (currentTOD == TimeOfDay.Dusk && m_TimeOfDayForRound[m_TimeIndex] == TimeOfDay.Night)
            {
                m_MoonLight.intensity = Mathf.Lerp(0f, 1.18f, alpha);
                m_RealMoonLight.intensity = Mathf.Lerp(0f, 1.0f, alpha);
                newSunValue.Rotation = currentSunValue.Rotation;
            }
            else if (currentTOD == TimeOfDay.Night && m_TimeOfDayForRound[m_TimeIndex] == TimeOfDay.Dawn)
            {
                // Coming out of night, the sun swings from m_PreDuskRotation to the dawn round's
                // rotation instead of starting from the rotation held overnight.
                m_RealMoonLight.intensity = Mathf.Lerp(1f, 0f, alpha);
                Quaternion initRot = Quaternion.Euler(m_PreDuskRotation);
                Quaternion diffRot = Quaternion.Euler(m_LightingValuesEachRound[m_TimeIndex].Rotation);
                Quaternion newRotation = Quaternion.Slerp(initRot, diffRot, alpha);
                newSunValue.Rotation = newRotation.eulerAngles;
            }
            else if (currentTOD == TimeOfDay.Dawn && m_TimeOfDayForRound[m_TimeIndex] == TimeOfDay.Morning)
            {
                m_MoonLight.intensity = Mathf.Lerp(1.18f, 0f, alpha);
            }
            else if (currentTOD == TimeOfDay.Morning)
            {
                // nothing
            }

            newSunValue.ApplyToGame(this);
            m_CurrentTOD = m_TimeOfDayForRound[m_TimeIndex];
            currentTime += Time.deltaTime;
            yield return null;
        }
        while (currentTime <= m_Transition || GameLogic.Instance.m_WeatherManager.IsInTransition());

        // The exact target is applied once after the loop because the last frame's alpha can fall
        // short of 1.
        m_InTransition = false;
        m_IsRoundUpdated = false;
        m_LightingValuesEachRound[m_TimeIndex].ApplyToGame(this);
        m_CurrentTOD = m_TimeOfDayForRound[m_TimeIndex];
        // ApplyToGame has just set the sun to the night values' rotation. Going into night, this
        // puts it back to the rotation held during the blend.
        if (currentTOD == TimeOfDay.Dusk && m_TimeOfDayForRound[m_TimeIndex] == TimeOfDay.Night)
        {
            m_Sun.transform.rotation = Quaternion.Euler(currentSunValue.Rotation);
        }
    }

    /// <summary>
    /// Returns 0 when no round is Night, which cannot be told apart from a night starting at round
    /// 0.
    /// </summary>
    public int GetFirstNightIndex()
    {
        for (int i = 0; i < m_TimeOfDayForRound.Length; ++i)
        {
            if (m_TimeOfDayForRound[i] == TimeOfDay.Night)
                return i;
        }

        return 0;
    }

    public bool IsFirstNightIndex()
    {
        return GameFlow.Instance.TimeIndex == GetFirstNightIndex();
    }

    /// <summary>
    /// Checks GameFlow's time index, but reads the label at m_TimeIndex, which is the value
    /// LerpToTime last stored.
    /// </summary>
    public bool IsFirstDayIndex()
    {
        return GameFlow.Instance.TimeIndex == 0 && m_TimeOfDayForRound[m_TimeIndex] != TimeOfDay.Night;
    }

    /// <summary>
    /// Counts every non-night round from m_TimeIndex, inclusive, to the end of the array, not just
    /// up to the first night. With rounds 0-6 as day and 7-9 as night, index 4 gives 3.
    /// </summary>
    public int GetRoundsTillNight()
    {
        if (m_CurrentTOD == TimeOfDay.Night)
            return 0;
        int ret = 0;
        for (int i = m_TimeIndex; i < m_TimeOfDayForRound.Length; ++i)
        {
            if (m_TimeOfDayForRound[i] != TimeOfDay.Night)
                ret++;
        }

        return ret;
    }

    /// <summary>
    /// Rounds left after the current one to the end of the day, whatever their labels. With 10
    /// rounds, index 4 gives 5.
    /// </summary>
    public int GetRoundsTillDusk()
    {
        return m_TimeOfDayForRound.Length - 1 - m_TimeIndex;
    }

    /// <summary>
    /// Jumps straight to a round's target with no blend and leaves m_TimeIndex unchanged. The index
    /// wraps first, so 23 with 10 rounds per day gives 3.
    /// </summary>
    public void HardSetTimeOfDay(int _timeIndex)
    {
        _timeIndex = _timeIndex % GameFlow.Instance.RoundsPerDay;
        m_CurrentTOD = m_TimeOfDayForRound[_timeIndex];
        m_LightingValuesEachRound[_timeIndex].ApplyToGame(this);
        // This overrides the moon state ApplyRaw set from the moon intensity. At night with an
        // active diorama, the moon stays as ApplyRaw left it.
        if (m_CurrentTOD == TimeOfDay.Night)
        {
            if (FTKHub.Instance.m_ActiveDiorama && FTKHub.Instance.m_ActiveDiorama.gameObject.activeSelf)
            {
                //Do nothing
            }
            else
            {
                m_MoonLight.enabled = true;
            }
        }
        else
        {
            m_MoonLight.enabled = false;
        }
    }

    /// <summary>
    /// Applies a time of day's base values rather than a per-round eased value, still blended with
    /// rain by ApplyToGame.
    /// </summary>
    public void PreviewSetTimeOfDay(TimeOfDay _tod)
    {
        m_CurrentTOD = _tod;
        m_TODLightingValues[_tod].m_LightingValues.ApplyToGame(this);
    }

    /// <summary>
    /// The cheat flag forces night regardless of the current label.
    /// </summary>
    public bool IsItNight()
    {
        if (m_CurrentTOD == TimeOfDay.Night
            || GameCheat.Instance.m_IsNight)
        {
            return true;
        }
        return false;
    }
}
