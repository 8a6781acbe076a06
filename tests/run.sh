#!/bin/bash
# The README's test command: builds the tests once, then runs them as several test processes side by side, a group
# each, longest first, as many at a time as the machine has cores (and 2 GB of free memory each). Each process has a
# new empty home folder of its own (its registry under it: MONO_REGISTRY_PATH) and an X display of its own. Each
# group's output is printed as the group ends, then a summary. A group whose test host ends abnormally (crashes or
# hangs, now and then, in Mono's native side) with no test failed is run once more, alone, after the others, and the
# output says so and why; its first run's tests are not counted. The run fails when a test fails, when a group ends
# abnormally twice or fails otherwise, or when the groups' tests don't add up to the suite's (each test runs once).
cd "$(dirname "$0")/.."
project=tests/easySuite.Tests/easySuite.Tests.csproj
ns=QuanoLix.easySuite.Tests
# Slowest first; "rest" is every test of none of these (Shell, Programs, Database, ...): the tests that use the fixed
# folders /tmp/easythreads and /tmp/EOS stay in one process. The printing tests each look for a PDF of their own text.
groups=(easyWebsites easyFabrics easySewingPatterns zalteRex easyThreads easyEmbFile easyQuiltPatterns rest)
jobs=$(nproc)
memory=$(awk '/MemAvailable/ { print int($2 / 2097152) }' /proc/meminfo)
[ "$memory" -lt "$jobs" ] && jobs=$memory
[ "$jobs" -lt 1 ] && jobs=1

dotnet build $project -v q || exit 1
total=$(dotnet test $project --no-build --list-tests | grep -c '^    ')
run=$(mktemp -d)
echo "$total tests in ${#groups[@]} groups, $jobs at a time; logs in $run"

rest=""
for g in "${groups[@]}"; do
    [ "$g" != rest ] && rest="$rest${rest:+&}FullyQualifiedName!~$ns.$g."
done
declare -A group_of started again
running=0 failed=0 ran=0 summary=""
start() {
    local filter="FullyQualifiedName~$ns.$1."
    [ "$1" = rest ] && filter="$rest"
    mkdir "$run/$1"
    xvfb-run -a dotnet test $project --no-build --filter "$filter" -e HOME="$run/$1" -e MONO_REGISTRY_PATH="$run/$1/registry" \
        --blame-hang-timeout 5m --blame-hang-dump-type none >"$run/$1.log" 2>&1 &
    group_of[$!]=$1 started[$!]=$SECONDS running=$((running + 1))
    # Two xvfb-run -a starting at once could take the same display.
    sleep 3
}
finish() {
    local pid rc
    wait -n -p pid
    rc=$?
    local g=${group_of[$pid]} seconds=$((SECONDS - ${started[$pid]}))
    local tests=$(grep -o 'Total: *[0-9]*' "$run/$g.log" | grep -o '[0-9]*$') name=$g${again[$g]:+ again}
    local reason=$(grep -E 'aborted\. Reason|inactivity time' "$run/$g.log" | paste -sd ' ')
    echo "==================== $name: rc $rc, ${tests:-0} tests, $seconds s"
    cat "$run/$g.log"
    summary="$summary$(printf '%-24s rc %3s %5s tests %6s s' "$name" "$rc" "${tests:-0}" "$seconds")"$'\n'
    running=$((running - 1))
    if [ "$rc" -ne 0 ] && [ -n "$reason" ] && [ -z "${again[$g]}" ] \
        && ! grep -qE 'Failed: *[1-9]|^ +Failed ' "$run/$g.log"; then
        again[$g]=$reason
        echo "==================== $g: test host ended abnormally, no test failed; run again alone at the end: $reason"
        return
    fi
    [ "$rc" -ne 0 ] && failed=$((failed + 1))
    ran=$((ran + ${tests:-0}))
}
for g in "${groups[@]}"; do
    [ "$running" -ge "$jobs" ] && finish
    start "$g"
done
while [ "$running" -gt 0 ]; do finish; done
for g in "${!again[@]}"; do
    mv "$run/$g" "$run/$g.aborted" && mv "$run/$g.log" "$run/$g.aborted.log"
    start "$g"
    finish
done

echo "==================== summary"
printf '%s' "$summary"
echo "$ran of $total tests run, $failed of ${#groups[@]} groups failed, $SECONDS s"
[ "$failed" -eq 0 ] && [ "$ran" -eq "$total" ]
