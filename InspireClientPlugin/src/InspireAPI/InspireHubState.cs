/*
 * Keeps this UAV's last reported status attributes in a single, lazily created instance and pushes
 * each change to the hub. Assigning one of the public attribute properties stores the value and
 * builds a one-attribute PATCH body in the matching Send method. It sends that body through
 * InspireHubRestClient.UpdateStatusAsync and blocks until the reply arrives. The static
 * OnStateUpdate or OnStateUpdateFailed event then fires with the instance as sender, so
 * subscribers hear about every write. The getters only return the stored value and never contact
 * the hub.
 */
using System;
using System.Diagnostics;
using System.Linq;

using System.Threading.Tasks;
using InspireClientPlugin.InspireAPI.Model;

namespace InspireClientPlugin.InspireAPI
{
    class InspireHubState
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static InspireHubState _inspireHubState;

        #region Status Attributes
        /// <summary>
        /// Each field holds the last value assigned through its property. Each Send method reads
        /// its field, which is why every setter assigns the field before starting the send.
        /// </summary>
        private StartTimeAttribute startTimeAttribute;
        private CmdStatusAttribute cmdStatusAttribute;
        private ConfigParameterAttribute configParameterAttribute;
        private MissionPathAttribute missionPathAttribute;
        private LaunchPointAttribute launchPointAttribute;
        private SafePointAttribute safePointAttribute;
        private PreflightStatusAttribute preflightStatusAttribute;
        private StateVectorAttribute stateVectorAttribute;
        #endregion

        /// <summary>
        /// Notify UAV current state.
        /// </summary>
        public static event EventHandler OnStateUpdate;

        /// <summary>
        /// Notify UAV state update failed
        /// </summary>
        public static event EventHandler OnStateUpdateFailed;

        /// <summary>
        /// Copies the delegate to a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave a null to invoke; the event is static but the sender is
        /// this instance.
        /// </summary>
        protected virtual void onStateUpdate(EventArgs e)
        {
            var handler = OnStateUpdate;
            if (handler != null)
            {
                handler(this, e);
            }

            var stackTrace = new StackTrace();
            var symbol = stackTrace.GetFrame(1).GetMethod();
        }

        /// <summary>
        /// Raised by a setter when the hub did not answer 204; the new value stays stored locally
        /// anyway, so the getter and the hub can differ.
        /// </summary>
        protected virtual void onStateUpdateFailed(EventArgs e)
        {
            var handler = OnStateUpdateFailed;
            if (handler != null)
            {
                handler(this, e);
            }

            var stackTrace = new StackTrace();
            var symbol = stackTrace.GetFrame(1).GetMethod();
        }

        public static InspireHubState Instance
        {
            get
            {
                // Creates the instance on first access and returns that same object on every later
                // read.
                if (_inspireHubState == null)
                {
                    _inspireHubState = new InspireHubState();
                }
                return _inspireHubState;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private InspireHubState() { }

        /// <summary>
        /// Clears the listed fields directly rather than through the property setters, so nothing
        /// is sent to the hub and no event fires.
        /// </summary>
        private void ResetState()
        {
            this.startTimeAttribute = default;
            this.cmdStatusAttribute = default;
            this.configParameterAttribute = default;
            this.launchPointAttribute = default;
            this.safePointAttribute = default;
            this.preflightStatusAttribute = default;
            this.stateVectorAttribute = default;
        }

        #region Status Attributes

        public StartTimeAttribute StartTimeAttribute { get => startTimeAttribute;
            set
            {
                startTimeAttribute = value;
                // The setter waits on Result, so the calling thread blocks for the whole HTTP
                // round trip, and any exception from the send is rethrown here wrapped in an
                // AggregateException.
                var task = SendStartTimeAsync();
                if (!task.Result)
                {
                    onStateUpdateFailed(EventArgs.Empty);
                    return;
                }
                onStateUpdate(EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// The body sent is {"startTime":{"type":"Number","value":...}}, with the value read from
        /// the field the setter has just assigned.
        /// </summary>
        private async Task<bool> SendStartTimeAsync()
        {
            return await InspireHubRestClient.UpdateStatusAsync(
                new 
                {
                    startTime = new
                    {
                        type = "Number",
                        value = startTimeAttribute.value
                    }
                });
        }

        /// <summary>
        /// Follows the same order as StartTimeAttribute: store, send, wait, then raise the success
        /// or failure event.
        /// </summary>
        public CmdStatusAttribute CmdStatusAttribute { get => cmdStatusAttribute; 
            set
            {
                cmdStatusAttribute = value;
                var task = SendCmdStatusAsync();
                if (!task.Result)
                {
                    onStateUpdateFailed(EventArgs.Empty);
                    return;
                }
                onStateUpdate(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Status is sent as the name of the CmdStatus member rather than its numeric value; the
        /// other four fields are copied unchanged under capitalised keys.
        /// </summary>
        private async Task<bool> SendCmdStatusAsync()
        {
            return await InspireHubRestClient.UpdateStatusAsync(
                new
                {
                    cmdStatus = new
                    {
                        type = "StructuredValue",
                        value = new
                        {
                            CmdAvail = cmdStatusAttribute.cmdavail,
                            CmdCnt = cmdStatusAttribute.cmdcnt,
                            StatCnt = cmdStatusAttribute.statcnt,
                            Status = Enum.GetName(typeof(CmdStatus), cmdStatusAttribute.status).ToString(),
                            Time = cmdStatusAttribute.time
                        }
                    }
                });
        }

        /// <summary>
        /// Uses the same store, send, wait and notify sequence; on failure the new value is still
        /// kept.
        /// </summary>
        public ConfigParameterAttribute ConfigParameterAttribute { get => configParameterAttribute;
            set
            {
                configParameterAttribute = value;
                var task = SendConfigParameterAsync();
                if (!task.Result)
                {
                    onStateUpdateFailed(EventArgs.Empty);
                    return;
                }
                onStateUpdate(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sends uuid and parameter under the keys UUID and Parameter inside a Property-typed
        /// attribute.
        /// </summary>
        private async Task<bool> SendConfigParameterAsync()
        {
            return await InspireHubRestClient.UpdateStatusAsync(
                new
                {
                    configParameter = new
                    {
                        type = "Property",
                        value = new
                        {
                            UUID = configParameterAttribute.uuid,
                            Parameter = configParameterAttribute.parameter
                        }
                    }
                });
        }

        /// <summary>
        /// Uses the same store, send, wait and notify sequence, here for the planned path.
        /// </summary>
        public MissionPathAttribute MissionPathAttribute { get => missionPathAttribute;
            set
            {
                missionPathAttribute = value;
                var task = SendMissionPathAsync();
                if (!task.Result)
                {
                    onStateUpdateFailed(EventArgs.Empty);
                    return;
                }
                onStateUpdate(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wraps the planned path as a GeoJSON Feature with MultiPoint geometry and swaps the first
        /// two numbers of each point, so [45.1, 7.6, 30] is sent as [7.6, 45.1, 30]. Every point
        /// needs at least three elements, or the indexing throws. Select is lazy, so this
        /// projection runs while the body is being serialized.
        /// </summary>
        private async Task<bool> SendMissionPathAsync()
        {
            return await InspireHubRestClient.UpdateStatusAsync(
                new
                {
                    missionPath = new
                    {
                        type = "Property",
                        value = new
                        {
                            type = "Feature",
                            geometry = new
                            {
                                type = "MultiPoint",
                                coordinates = missionPathAttribute.plannedPath.Select(p => new float[] { p[1], p[0], p[2] })
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Uses the same sequence as the other setters, here for the launch point.
        /// </summary>
        public LaunchPointAttribute LaunchPointAttribute { get => launchPointAttribute;
            set
            {
                launchPointAttribute = value;
                var task = SendLaunchPointAsync();
                if (!task.Result)
                {
                    onStateUpdateFailed(EventArgs.Empty);
                    return;
                }
                onStateUpdate(EventArgs.Empty);
            }
        }
   
        /// <summary>
        /// Sends a GeoJSON Point with longitude before latitude and no altitude, plus the uuid
        /// under properties. The attribute type here is StructuredValue, while the safe point uses
        /// Property.
        /// </summary>
        private async Task<bool> SendLaunchPointAsync()
        {
            return await InspireHubRestClient.UpdateStatusAsync(
                new
                {
                    launchPoint = new
                    {
                        type = "StructuredValue",
                        value = new
                        {
                            type = "Feature",
                            geometry = new
                            {
                                type = "Point",
                                coordinates = new float[] { launchPointAttribute.longitude, launchPointAttribute.latitude }
                            },
                            properties = new
                            {
                                UUID = launchPointAttribute.uuid
                            }
                        }
                    }
                });

        }

        /// <summary>
        /// Uses the same sequence, here for the safe point.
        /// </summary>
        public SafePointAttribute SafePointAttribute { get => safePointAttribute; 
            set
            {
                safePointAttribute = value;
                var task = SendSafePointAsync();
                if (!task.Result)
                {
                    onStateUpdateFailed(EventArgs.Empty);
                    return;
                }
                onStateUpdate(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Uses the same Feature layout as the launch point but with type Property; coordinates are
        /// [longitude, latitude].
        /// </summary>
        private async Task<bool> SendSafePointAsync()
        {
            return await InspireHubRestClient.UpdateStatusAsync(
                new
                {
                    safePoint = new
                    {
                        type = "Property",
                        value = new
                        {
                            type = "Feature",
                            geometry = new
                            {
                                type = "Point",
                                coordinates = new float[] { safePointAttribute.longitude, safePointAttribute.latitude }
                            },
                            properties = new
                            {
                                UUID = safePointAttribute.uuid
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Uses the same sequence, here for the preflight messages.
        /// </summary>
        public PreflightStatusAttribute PreflightStatusAttribute { get => preflightStatusAttribute;
            set
            {
                preflightStatusAttribute = value;
                var task = SendPreflightStatusAsync();
                if (!task.Result)
                {
                    onStateUpdateFailed(EventArgs.Empty);
                    return;
                }
                onStateUpdate(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The messages go out unchanged as the Property value, in whatever JSON form the
        /// serializer produces for their type.
        /// </summary>
        private async Task<bool> SendPreflightStatusAsync()
        {
            return await InspireHubRestClient.UpdateStatusAsync(
                new
                {
                    preflightStatus = new
                    {
                        type = "Property",
                        value = preflightStatusAttribute.preflightMessages
                    }
                });
        }

        /// <summary>
        /// Uses the same sequence, here for the state vector.
        /// </summary>
        public StateVectorAttribute StateVectorAttribute { get => stateVectorAttribute;
            set
            {
                stateVectorAttribute = value;
                var task = SendStateVectorAsync();
                if (!task.Result)
                {
                    onStateUpdateFailed(EventArgs.Empty);
                    return;
                }
                onStateUpdate(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The value is the result of ToArray on the stored attribute, sent under the
        /// StructuredValue type.
        /// </summary>
        private async Task<bool> SendStateVectorAsync()
        {
            return await InspireHubRestClient.UpdateStatusAsync(
                new
                {
                    stateVector = new
                    {
                        type = "StructuredValue",
                        value = stateVectorAttribute.ToArray()
                    }
                });
        }

        #endregion
    }
}
