#!/bin/sh
# Stand-in for the external tuning tool that ExternalTuner runs (its CommandText): a real program that
# takes the channel text as arguments and records it as one line in the file named by
# ROKUONSAN_TUNER_LOG (default: tuner-stub.log in the current folder), as the device stand-in does.
# Example setting: CommandText  sh external-tuner.sh {0}   FMText  fm {0}   AMText  am {0}
echo "$(date +%s) external-tuner $*" >> "${ROKUONSAN_TUNER_LOG:-tuner-stub.log}"
